// Stand-in for the game engine, so that the scripts build and run outside it: not the engine,
// only the members that the scripts and the start call.
namespace UnityEngine.UI
{
    /// <summary>
    /// The screen is the console: setting the sprite prints it.
    /// </summary>
    public class Image : Component
    {
        private Sprite shown;

        public Sprite sprite
        {
            get { return this.shown; }
            set
            {
                this.shown = value;
                Engine.Show(this.gameObject, "image " + this.name + ": " + value?.name);
            }
        }

        public Color color { get; set; }
    }

    /// <summary>
    /// The screen is the console: setting the text prints it.
    /// </summary>
    public class Text : Component
    {
        private string shown;

        public string text
        {
            get { return this.shown; }
            set
            {
                this.shown = value;
                Engine.Show(this.gameObject, "text " + this.name + ": " + value);
            }
        }
    }

    public class VerticalLayoutGroup : Component
    {
    }
}
