/*
 * HomeController's writes; each int result is a status code the action maps to a page.
 */
namespace foodOrder.Models
{
    public interface IhomeRepository
    {
        int message1(Contact c);
        int comp1(Complaint c);
        int Membr1(Memership m);
        int Subscribefun1(subscribe s);
        void orderlist1(int id, int userId);
        void cencel1(int userId);
        void conform1(int userId);
    }
}
