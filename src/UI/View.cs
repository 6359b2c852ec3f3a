/*
 * Base class for the views UIManager shows: an Animator accessor, a back-key opt-in that is true
 * unless overridden, and an empty Back for subclasses. Intro sets the Animator's Intro trigger
 * and, run as a coroutine, ends one frame later.
 */
using System.Collections;
using UnityEngine;

namespace UI {
    public class View : MonoBehaviour, IView {
        protected Animator animator {
            // Looked up on every access; null when the view has no Animator.
            get { return this.GetComponent<Animator>(); }
        }

        /// <summary>
        /// Whether the back key reaches this view.
        /// </summary>
        public virtual bool CatchAndroidBackButton {
            get { return true; }
        }

        protected void Start() {
        }

        protected IEnumerator Intro() {
            this.animator.SetTrigger("Intro");
            yield return null;
        }

        public virtual void Back() {
        }
    }
}
