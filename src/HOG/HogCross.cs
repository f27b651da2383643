/*
 * Activate shows the sprite, fires the animator's "Cross" trigger and moves the object to the
 * given point. OnAnimationCompleted hides the sprite, and OnEnable calls it so the sprite starts
 * hidden.
 */
using UnityEngine;
using DG.Tweening;

namespace Game.HOG
{
	public class HogCross : MonoBehaviour
	{
		public Animator animator;
		public SpriteRenderer renderer2d;
        
        void OnEnable()
        {
            OnAnimationCompleted();
        }

        public void OnAnimationCompleted()
        {
            renderer2d.enabled = false;
        }

        public void Activate(Vector3 position)
        {
            renderer2d.enabled = true;
            animator.SetTrigger("Cross");

            transform.position = position;
        }
	}
}
