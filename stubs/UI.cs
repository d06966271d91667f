/*
 * Stand-in for Unity's UI components that the game's scripts set (UnityEngine.UI.Image and Text).
 * They hold state only; the example's "show" prints them.
 */
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Text : Behaviour
    {
        public string text;
    }
}
