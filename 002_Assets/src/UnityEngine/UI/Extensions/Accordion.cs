/*
 * Accordion group component that stores a transition mode and a transition duration, 0.3 by
 * default. Adding it makes Unity also attach a vertical layout group, a content size fitter and a
 * toggle group.
 */
namespace UnityEngine.UI.Extensions
{
    [AddComponentMenu("UI/Extensions/Accordion/Accordion Group")]
    [RequireComponent(typeof(VerticalLayoutGroup))]
    [RequireComponent(typeof(ContentSizeFitter))]
    [RequireComponent(typeof(ToggleGroup))]
    public class Accordion : MonoBehaviour
    {

        /// <summary>
        /// Instant switches state at once; Tween animates it over transitionDuration.
        /// </summary>
        public enum Transition
        {
            Instant,
            Tween
        };
        
        [SerializeField]
        private Transition m_Transition;
        [SerializeField]
        private float m_TransitionDuration = 0.3f;

        /// <summary>
        /// Transition mode for the element.
        /// </summary>
        public Transition transition { get { return m_Transition; } set { m_Transition = value; } }
        /// <summary>
        /// Stored as given, with no range check.
        /// </summary>
        public float transitionDuration { get { return m_TransitionDuration; } set { m_TransitionDuration = value; } }
    }
}
