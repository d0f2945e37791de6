/*
 * Editor tools, run from the component's context menu, that copy one sprite, colour or material
 * onto every coin of the Carrom on the same object. Sprites and colours go through a rebuilt list
 * of SpriteRenderers; materials go straight to each coin's 3D visual.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Tag.Carrom
{
    [RequireComponent(typeof(Carrom))]
    public class SpriteSetter : MonoBehaviour
    {
        [Header("References")]
        public List<SpriteRenderer> coinSpriteRendererReferences;
        public Carrom myCarrom;

        [Header("Settings")]
        public Sprite spriteToSet;
        public Color colorToSet;
        public Material materialToSet;

        [ContextMenu("Set Sprites")]
        public void SetSprites()
        {
            SetCarromReference();
            SetSpriteRendererReferences();
            SetSpritesInAllSpriteRenderers();
        }

        [ContextMenu("Set Sprites Colors")]
        public void SetSpritesColors()
        {
            SetCarromReference();
            SetSpriteRendererReferences();
            SetColorsInAllSpriteRenderers();
        }

        [ContextMenu("Set Materials")]
        public void SetMaterialsOfCoins()
        {
            SetCarromReference();
            // Each coin needs a FreezeRotationActivator whose goVisual3D carries a MeshRenderer.
            foreach (var item in myCarrom.allCoins)
            {
                item.gameObject.GetComponent<FreezeRotationActivator>().goVisual3D.GetComponent<MeshRenderer>().material = materialToSet;
            }
        }

        private void SetCarromReference()
        {
            // Falls back to the Carrom on this object only when none is assigned; RequireComponent
            // ensures there is one.
            if (myCarrom == null)
            {
                myCarrom = gameObject.GetComponent<Carrom>();
            }
        }

        private void SetSpriteRendererReferences()
        {
            // Rebuilt from scratch on each call, with two entries per coin: the coin's first child
            // and that child's first child, both expected to carry a SpriteRenderer. Three coins
            // give six entries.
            coinSpriteRendererReferences = new List<SpriteRenderer>();
            for (int i = 0; i < myCarrom.allCoins.Count; i++)
            {
                var currentCoin = myCarrom.allCoins[i].gameObject.transform.GetChild(0);
                coinSpriteRendererReferences.Add(currentCoin.gameObject.GetComponent<SpriteRenderer>());
                var currentCoinImage = currentCoin.GetChild(0);
                coinSpriteRendererReferences.Add(currentCoinImage.gameObject.GetComponent<SpriteRenderer>());
            }
        }

        private void SetSpritesInAllSpriteRenderers()
        {
            foreach (var item in coinSpriteRendererReferences)
            {
                item.sprite = spriteToSet;
            }
        }

        private void SetColorsInAllSpriteRenderers()
        {
            foreach (var item in coinSpriteRendererReferences)
            {
                item.color = colorToSet;
            }
        }
    }
}
