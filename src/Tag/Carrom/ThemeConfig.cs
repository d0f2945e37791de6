/*
 * This asset holds one board theme: textures for the board and its border, a texture, sprite and
 * tint colour for each of the white, black and king coins, and helpers that put a coin's sprite on
 * a UI Image.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Tag.Carrom
{
    [CreateAssetMenu(fileName = "Theme Config", menuName = "Carrom/Theme Config")]
    public class ThemeConfig : ScriptableObject
    {
        public Texture textureCarrom;
        public Texture textureCarromBorder;

        public Texture textureWhiteCoin;
        public Texture textureBlackCoin;
        public Texture textureKingCoin;

        public Sprite spriteWhiteCoin;
        public Sprite spriteBlackCoin;
        public Sprite spriteKingCoin;

        /// <summary>
        /// All three tints default to white.
        /// </summary>
        public Color colorWhiteCoin = Color.white;
        public Color colorBlackCoin = Color.white;
        public Color colorKingCoin = Color.white;

        /// <summary>
        /// Each Apply method only sets Image.sprite. They do not touch the image's colour, and the
        /// colour and texture fields are not used by these methods.
        /// </summary>
        public void ApplyWhiteCoinSpriteToImage(Image image)
        {
            image.sprite = spriteWhiteCoin;
        }
        public void ApplyBlackCoinSpriteToImage(Image image)
        {
            image.sprite = spriteBlackCoin;
        }
        public void ApplyKingCoinSpriteToImage(Image image)
        {
            image.sprite = spriteKingCoin;
        }
    }
}
