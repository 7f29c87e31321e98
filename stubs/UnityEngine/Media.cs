// Stands in for Unity's sound, animation, sprites, colliders and gizmos. No renderer or sound
// device is rebuilt: these print or remember what they are given. AudioClip and Sprite are blank placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;

        // A placeholder clip never ends.
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            int index = gameObject.components.FindAll(part => part is AudioSource).IndexOf(this);
            Console.WriteLine("Play " + clip.name + " on " + gameObject.name + " AudioSource " + index);
        }
    }

    public class Animator : Component
    {
        public List<string> triggers { get; } = new List<string>();
        public Dictionary<string, bool> bools { get; } = new Dictionary<string, bool>();
        public Dictionary<string, float> floats { get; } = new Dictionary<string, float>();

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    // Says what is under the mouse: a box of this size around its object's position.
    public class BoxCollider : Component
    {
        public Vector3 size = new Vector3(1, 1, 0);

        internal bool Contains(Vector3 point)
        {
            Vector3 centre = transform.position;
            return Math.Abs(point.x - centre.x) <= size.x / 2 && Math.Abs(point.y - centre.y) <= size.y / 2;
        }
    }

    public static class Gizmos
    {
        public static Matrix4x4 matrix;
        public static Color color;

        /// <summary>
        /// Gizmos.matrix is not applied to the printed points, unlike Unity, which draws through
        /// it.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to)
        {
            Console.WriteLine("DrawLine " + from + " " + to + " " + color);
        }
    }
}
