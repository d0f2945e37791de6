/*
 * An empty BaseView subclass that adds nothing to BaseView.
 */
namespace Tag.Carrom
{
    public class ProfileView : BaseView
    {
    }
}
