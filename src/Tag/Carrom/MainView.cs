namespace Tag.Carrom
{
    /// <summary>
    /// The main screen: its bottom buttons switch between its panels. Shown without a panel it
    /// opens on the panel CommonUIManager keeps.
    /// </summary>
    public class MainView : BaseView
    {
        public BottomButtonAnimation bttomButtonAnimation;

        public override void ShowView()
        {
            ShowView(CommonUIManager.Instance.mainViewDefaultPanelIndex);
        }

        public void ShowView(int panelIndex)
        {
            base.ShowView();
            bttomButtonAnimation.OnButtonClick(panelIndex);
        }
    }
}
