/*
 * Shows short-lived icon bubbles that rise and fade, and reuses their GameObjects through a queue.
 * CreateBubble takes a pooled object, or instantiates the template under this manager when the
 * queue is empty. It gives the object one of four lazily loaded sprites, places it under the given
 * parent and starts two tweens. When the rise tween ends, Completed reparents the object back here
 * and returns it to the queue. The static instance is set in Start, so callers that go through it
 * must run after that.
 */
namespace Ash{
    using DG.Tweening;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class BubblePoolManager : MonoBehaviour{
        public static BubblePoolManager instance;
        private Sprite _gfx;
        private Sprite _logic;
        private Sprite _sound;
        private Sprite _tech;
        public Queue<GameObject> bubbleQueue = new Queue<GameObject>();
        public GameObject template;

        /// <summary>
        /// Each icon getter loads its sprite from Resources on first use and caches it. A failed
        /// load leaves the field null, so the load is tried again on the next access.
        /// </summary>
        public Sprite tech
        {
            get{
                if (_tech == null){
                    _tech = Resources.Load<Sprite>("Icons/tech");
                }

                return _tech;
            }
        }

        public Sprite logic
        {
            get{
                if (_logic == null){
                    _logic = Resources.Load<Sprite>("Icons/logic");
                }

                return _logic;
            }
        }

        public Sprite gfx
        {
            get{
                if (_gfx == null){
                    _gfx = Resources.Load<Sprite>("Icons/gfx");
                }

                return _gfx;
            }
        }

        public Sprite sound
        {
            get{
                if (_sound == null){
                    _sound = Resources.Load<Sprite>("Icons/sound");
                }

                return _sound;
            }
        }

        private void Start(){
            instance = this;
        }

        public void CreateBubble(int type, Transform parent, Vector3 localPosition){
            GameObject temp;
            if (bubbleQueue.Count == 0){
                temp = Instantiate(template, transform);
            }
            else{
                temp = bubbleQueue.Dequeue();
            }

            Image image = temp.GetComponent<Image>();
            // Types 0 to 3 pick tech, logic, gfx or sound. Any other value keeps whatever sprite
            // the reused or new object already had.
            switch (type){
                case 0:
                    image.sprite = tech;
                    break;
                case 1:
                    image.sprite = logic;
                    break;
                case 2:
                    image.sprite = gfx;
                    break;
                case 3:
                    image.sprite = sound;
                    break;
            }

            image.color = Color.white;
            temp.transform.parent = parent;
            temp.transform.localScale = Vector3.one;
            temp.transform.localPosition = localPosition;
            temp.transform.rotation = Quaternion.Euler(Vector3.zero);
            temp.transform.localRotation = Quaternion.Euler(Vector3.zero);
            // Instantly sets the renderer alpha back to 1, alongside the color reset above, so a
            // reused image starts fully visible.
            image.CrossFadeAlpha(1.0f, 0f, true);
            // Both tweens run for 1.8 seconds, but only the move's completion returns the object
            // to the pool.
            image.rectTransform.DOLocalMoveY(1.65f, 1.8f).SetEase(Ease.OutExpo).onComplete = delegate{
                Completed(temp);
            };
            
            image.DOFade(0f, 1.8f).SetEase(Ease.OutSine);
        }

        public void Completed(GameObject obj){
            obj.transform.parent = transform;
            bubbleQueue.Enqueue(obj);
        }
    }
}
