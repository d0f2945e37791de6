/*
 * Rebuilds the striker list from the strikers config and the player's data, and files each
 * striker's view as owned, buyable or locked. RefreshStrikers first destroys the views already
 * built and clears the three lists, then has UpdateView2 make and sort one view per configured
 * striker. After that, SetUseButtons marks the owned striker whose index matches currentStrikerId.
 * The list is rebuilt each time the view is enabled, and again after the special pack is bought.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// The strikers: those the player owns, those unlocked by level that can be bought, and the
    /// locked ones.
    /// </summary>
    public class StrikerPurchaseView : BaseView
    {
        public StrikerItemView prefabStrikerItemView;
        public Transform content;

        public List<StrikerItemView> ownedStrikers = new List<StrikerItemView>();
        public List<StrikerItemView> _unlockedStrikers = new List<StrikerItemView>();
        public List<StrikerItemView> _lockedStrikers = new List<StrikerItemView>();

        private void OnEnable()
        {
            RefreshStrikers();
        }

        public void RefreshStrikers()
        {
            // The old views are gathered from the lists before they are cleared; otherwise they
            // would stay under content next to the new ones.
            foreach (StrikerItemView view in GetAllStrikers())
                Destroy(view.gameObject);
            ownedStrikers.Clear();
            _unlockedStrikers.Clear();
            _lockedStrikers.Clear();
            foreach (StrikersDetails detail in DataManager.Instance.strikersConfig.strikersDetails)
                UpdateView2(detail, null);
            SetUseButtons();
        }

        /// <summary>
        /// Shows a striker's details and files its view in the list of its state; a striker with no
        /// view yet gets one.
        /// </summary>
        public void UpdateView2(StrikersDetails detail, StrikerItemView view)
        {
            if (view == null)
                view = Instantiate(prefabStrikerItemView, content);
            PlayerData playerData = DataManager.Instance.playerData;
            bool isOwned = playerData.userData.ownedStriker.Contains(detail.id);
            // A striker is locked only if it is not owned and its unlockLevel is above the
            // player's level: with unlockLevel 5, level 3 is locked and level 5 is not.
            bool isLocked = !isOwned && detail.unlockLevel > playerData.xp.level;
            view.SetData(detail, isOwned, isLocked);
            // Owned takes precedence, so each view goes into exactly one list.
            if (isOwned)
                ownedStrikers.Add(view);
            else if (isLocked)
                _lockedStrikers.Add(view);
            else
                _unlockedStrikers.Add(view);
        }

        public void SetUseButtons()
        {
            foreach (StrikerItemView view in ownedStrikers)
                view.SetUseButton(view.index == DataManager.Instance.playerData.currentStrikerId);
        }

        /// <summary>The special pack is bought: its strikers become the player's own.</summary>
        internal void OnPurchaseSpacialStrikerPack()
        {
            foreach (StrikersDetails detail in DataManager.Instance.spicalStrikersConfig.strikersDetails)
            {
                // The Contains check keeps ids unique when a pack striker is already owned or the
                // pack is bought again.
                if (!DataManager.Instance.playerData.userData.ownedStriker.Contains(detail.id))
                    DataManager.Instance.playerData.userData.ownedStriker.Add(detail.id);
            }
            DataManager.Instance.playerData.Save(false);
            RefreshStrikers();
        }

        private List<StrikerItemView> GetAllStrikers()
        {
            List<StrikerItemView> all = new List<StrikerItemView>(ownedStrikers);
            all.AddRange(_unlockedStrikers);
            all.AddRange(_lockedStrikers);
            return all;
        }
    }
}
