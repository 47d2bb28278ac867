/*
 * Defines three operations on a Menu: delete, add and edit, each returning an int.
 */
namespace foodOrder.Models
{
    public interface IMenuDepository
    {
        int deleteItem1(Menu e);
        int additem1(Menu e);
        int editItemMenu1(Menu e);
    }
}
