using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace GartaZa
{
    /// <summary>
    /// Deals the cards of the tile puzzle (RainPlayUI) and builds their scene objects. The board
    /// is a list of layers, higher index on top; each Card_item keeps its layer in _layer, its
    /// place in pos_x/pos_y and its scene object in sheep_card, whose unique name is what a tap
    /// reports through GameMsg.card_click.
    /// </summary>
    public class CreatAnimalCard : MonoBehaviour
    {
        /// <summary>
        /// Card sizes as RainPlayUI moves them: on the board and in the slot bar.
        /// </summary>
        private const float CardScale = 5.2f;
        private const float CardSlotScale = 4.628f;

        /// <summary>
        /// Card faces are Resources sprites numbered from 1, one per card type (type 0 uses "1").
        /// </summary>
        private const string CardSpritePath = "card/card_sprite/";

        /// <summary>
        /// The clear effects, one prefab per kind; each plays once and is removed after
        /// SpineLifeTime seconds.
        /// </summary>
        private const string CardSpinePath = "card/card_spine/";
        private const float SpineLifeTime = 1f;

        private static CreatAnimalCard _instance;

        /// <summary>
        /// The scene's spawner; one is made on first use when the scene holds none.
        /// </summary>
        public static CreatAnimalCard instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameObject(nameof(CreatAnimalCard)).AddComponent<CreatAnimalCard>();
                }

                return _instance;
            }
        }

        private int cardIndex;

        private void Awake()
        {
            _instance = this;
        }

        private void OnDestroy()
        {
            if (_instance == this)
            {
                _instance = null;
            }
        }

        /// <summary>
        /// Deals a new board. all is the number of sets of three, typeMax the card types of the
        /// level and extraMax the types added on top of them; layer is the number of layers, map
        /// the board places per layer (index 0 at the bottom) and leftExtra/rightExtra the two side
        /// stacks, whose card i lies in layer i so only the last one is uncovered. Every type is
        /// dealt in whole sets of three and the deck is shuffled over the places; when the places
        /// are not a multiple of three, the spare ones are left empty on the bottom layer.
        /// </summary>
        public List<List<Card_item>> CreatCardNew(int all, int typeMax, int layer, int extraMax,
            List<List<Vector2>> map, List<Vector2> leftExtra, List<Vector2> rightExtra)
        {
            List<Vector2> places = new List<Vector2>();
            List<int> placeLayers = new List<int>();
            List<bool> placeExtra = new List<bool>();
            for (int i = 0; i < map.Count; i++)
            {
                for (int j = 0; j < map[i].Count; j++)
                {
                    places.Add(map[i][j]);
                    placeLayers.Add(i);
                    placeExtra.Add(false);
                }
            }

            foreach (List<Vector2> stack in new[] { leftExtra, rightExtra })
            {
                for (int i = 0; i < stack.Count; i++)
                {
                    places.Add(stack[i]);
                    placeLayers.Add(i);
                    placeExtra.Add(true);
                }
            }

            int layerCount = Math.Max(Math.Max(layer, map.Count), Math.Max(leftExtra.Count, rightExtra.Count));
            List<List<Card_item>> result = new List<List<Card_item>>();
            for (int i = 0; i < layerCount; i++)
            {
                result.Add(new List<Card_item>());
            }

            int sets = Math.Min(all, places.Count / 3);
            int typeCount = Math.Max(1, typeMax + extraMax);
            List<int> deck = new List<int>();
            for (int i = 0; i < sets; i++)
            {
                int type = i % typeCount;
                deck.Add(type);
                deck.Add(type);
                deck.Add(type);
            }

            for (int i = deck.Count - 1; i > 0; i--)
            {
                int j = UnityEngine.Random.Range(0, i + 1);
                int temp = deck[i];
                deck[i] = deck[j];
                deck[j] = temp;
            }

            SaveData.GetSaveObject().this_time_cardtype = Math.Min(typeCount, sets);

            // The places run bottom layer first, so skipping the first ones leaves the spare
            // places empty at the bottom.
            int skip = places.Count - deck.Count;
            for (int i = 0; i < deck.Count; i++)
            {
                int place = skip + i;
                Card_item item = new Card_item
                {
                    card_type = deck[i],
                    pos_x = places[place].x,
                    pos_y = places[place].y,
                    _layer = placeLayers[place],
                    is_extra = placeExtra[place]
                };
                item.sheep_card = CreatCardObject(item, CardScale);
                result[item._layer].Add(item);
            }

            return result;
        }

        /// <summary>
        /// Rebuilds the scene objects of a board read back from the save, where sheep_card is not
        /// stored. Cards in the slot bar get the slot size; the caller then moves them into place.
        /// </summary>
        public void creatSaveCard(List<List<Card_item>> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                for (int j = 0; j < list[i].Count; j++)
                {
                    Card_item item = list[i][j];
                    item.sheep_card = CreatCardObject(item, item.in_slot ? CardSlotScale : CardScale);
                }
            }
        }

        /// <summary>
        /// Plays the clear effect of the given kind (1 or 2) at a world position.
        /// </summary>
        public void creatSpine(int kind, Vector3 position)
        {
            GameObject prefab = Resources.Load<GameObject>(CardSpinePath + kind);
            if (prefab == null)
            {
                return;
            }

            GameObject fx = Instantiate(prefab, transform, false);
            fx.transform.position = position;
            DOVirtual.DelayedCall(SpineLifeTime, () =>
            {
                if (fx != null)
                {
                    Destroy(fx);
                }
            });
        }

        /// <summary>
        /// A card sits at z = 300 - layer, so higher layers are nearer the camera, as RainPlayUI
        /// places them when it moves cards.
        /// </summary>
        private GameObject CreatCardObject(Card_item item, float scale)
        {
            cardIndex++;
            GameObject card = new GameObject("card_" + cardIndex);
            card.transform.position = new Vector3(item.pos_x, item.pos_y, 300 - item._layer);
            card.transform.localScale = new Vector3(scale, scale, 1);
            SpriteRenderer spriteRenderer = card.AddComponent<SpriteRenderer>();
            spriteRenderer.sprite = Resources.Load<Sprite>(CardSpritePath + (item.card_type + 1));
            card.AddComponent<BoxCollider2D>();
            card.AddComponent<CardTouch>();
            return card;
        }

        /// <summary>
        /// A tap on a card sends its name; RainPlayUI finds the card by that name and decides
        /// whether it can move.
        /// </summary>
        private class CardTouch : MonoBehaviour
        {
            private void OnMouseUpAsButton()
            {
                GameDispatcher.Instance.Dispatch(GameMsg.card_click, gameObject.name);
            }
        }
    }
}
