/*
 * Account operations: sign-up, login, profile update and password change, mostly returning int
 * codes.
 */
namespace foodOrder.Models
{
    public interface IsignRepository
    {
        int FuncSignUp1(sign e);
        int validuser1(string email, string passward);
        void updateProfile1(sign s);
        int changepass(string name,string old,string new1,string renew);




    }
}
