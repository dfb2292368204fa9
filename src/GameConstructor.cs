using UnityEngine;
using System.Linq;

namespace CyneVik.GameConstructor
{
    public class GameConstructor : MonoBehaviour
    {
        // Card backs of the two decks.
        public Sprite hide_1;
        public Sprite hide_2;
        // Card sprites of each deck, named suit_rank, such as "0_1".
        public Sprite[][] cardSets;

        public static Sprite GetSprite(Sprite[] cardSet, string name)
        {
            return cardSet.FirstOrDefault(sprite => sprite.name == name);
        }
    }
}
