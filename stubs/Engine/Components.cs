// Stand-ins for Unity's render and effect components (SpriteRenderer, TrailRenderer, MeshRenderer,
// Animator, ParticleSystem) and assets (Sprite, Texture2D). Nothing is drawn: they hold state.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Texture2D : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TrailRenderer : Renderer { }

    public class MeshRenderer : Renderer { }

    public class Animator : Behaviour
    {
        /// <summary>The triggers set so far, in order.</summary>
        public List<string> Triggers = new List<string>();

        public void SetTrigger(string name) { Triggers.Add(name); }
    }

    public class ParticleSystem : Component
    {
        public Color startColor;
        public bool isPlaying;

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }
    }
}
