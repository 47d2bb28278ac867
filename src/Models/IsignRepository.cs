namespace foodOrder.Models
{
    public interface IsignRepository
    {
        int FuncSignUp1(sign e);
        int validuser1(string email, string passward);
        void updateProfile1(sign s);
        int changepass(string a,string b,string c,string d);




    }
}
