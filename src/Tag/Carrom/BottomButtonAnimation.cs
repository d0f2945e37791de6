using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// The main view's bottom buttons; a click shows the panel of that button and hides the rest.
    /// </summary>
    public class BottomButtonAnimation : MonoBehaviour
    {
        public GameObject[] panels;
        public int currentPanelIndex;

        public void OnButtonClick(int index)
        {
            currentPanelIndex = index;
            for (int i = 0; i < panels.Length; i++)
                panels[i].SetActive(i == index);
        }
    }
}
