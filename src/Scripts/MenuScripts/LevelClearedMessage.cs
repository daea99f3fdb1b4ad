using UnityEngine;
using UnityEngine.UI;

namespace NsGUI
{
    /// <summary>
    /// Plays a sound, fades the message's images through a color gradient
    /// and destroys the message when its life time is over.
    /// </summary>
    public class LevelClearedMessage : MonoBehaviour
    {
        /// <summary>
        /// THe gradient to render as the color transition.
        /// </summary>
        public Gradient colorTransition;
        public float lifeTime = 3f;
        float currentTime;
        public SoundPrefab soundToPlay;

        /// <summary>
        /// Start, and initialize.
        /// </summary>
        void Start()
        {
            currentTime = 0;
            // Player.inst must exist when the message starts, because the sound plays at the
            // player's position.
            SoundManager.PlayASound(soundToPlay, Player.inst.pos, false);
        }

        /// <summary>
        /// Update the color transition.
        /// </summary>
        void Update()
        {
            currentTime += Time.deltaTime;

            foreach (var image in GetComponentsInChildren<Image>())
            {
                // The ratio runs from 0 to 1 over the lifetime; for example, 1.5 s into a 3 s life
                // evaluates the gradient at 0.5.
                image.color = colorTransition.Evaluate(currentTime / lifeTime);
            }

            // Removed on the first frame after the time exceeds lifeTime.
            if (currentTime > lifeTime)
                Destroy(this.gameObject);
        }

    }    
}
