/*
 * Button subclass exposing Unity's interactable flag as an Interactable property.
 */
namespace UI {
    public class UButton : UnityEngine.UI.Button {
        public bool Interactable {
            get { return this.interactable; }
            set { this.interactable = value; }
        }
    }
}
