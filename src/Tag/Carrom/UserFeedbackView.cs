/*
 * An empty view; all its behaviour comes from BaseView.
 */
namespace Tag.Carrom
{
    public class UserFeedbackView : BaseView
    {
    }
}
