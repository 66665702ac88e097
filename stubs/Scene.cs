// Stand-in for Unity's camera, physics queries, renderer, audio, canvas and UI components, and for
// the social platform (the leaderboard service), which keeps what was reported in memory.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // A screen pixel is a world unit; the ray starts at the camera's z and looks along +z.
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                Camera[] cameras = FindObjectsOfType<Camera>();
                return cameras.Length > 0 ? cameras[0] : null;
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(new Vector3(position.x, position.y, transform.position.z), new Vector3(0, 0, 1));
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public class Collider : Behaviour
    {
    }

    // A box of size centred on its transform.
    public class BoxCollider : Collider
    {
        public Vector3 size;
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics
    {
        // The boxes in front of the ray's origin that it passes through, nearest first.
        public static RaycastHit[] RaycastAll(Ray ray)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                Vector3 c = box.transform.position;
                float near = c.z - box.size.z / 2 - ray.origin.z;
                if (box.enabled && near >= 0 && Physics2D.contains(box, box.size, ray.origin))
                    hits.Add(new RaycastHit { collider = box, distance = near });
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            RaycastHit[] hits = RaycastAll(ray);
            hit = hits.Length > 0 ? hits[0] : new RaycastHit();
            return hits.Length > 0;
        }
    }

    public static class Physics2D
    {
        // Serves the zero direction only: the boxes that contain the point.
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
        {
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (BoxCollider2D box in Object.FindObjectsOfType<BoxCollider2D>())
                if (box.enabled && contains(box, box.size, origin))
                    hits.Add(new RaycastHit2D { collider = box });
            return hits.ToArray();
        }

        // Whether the point lies in the box of this size centred on the component's transform.
        internal static bool contains(Component box, Vector2 size, Vector2 p)
        {
            Vector3 c = box.transform.position;
            return Math.Abs(p.x - c.x) <= size.x / 2 && Math.Abs(p.y - c.y) <= size.y / 2;
        }
    }

    public class Material
    {
        public Color color;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class AudioClip : Object
    {
    }

    // The audio device: a played clip is logged.
    public class AudioSource : Behaviour
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1)
        {
            Debug.Log("Audio: " + clip.name + " at volume " + volume);
        }
    }

    public class Canvas : Behaviour
    {
    }

    public static class Social
    {
        static SocialPlatforms.LocalUser user = new SocialPlatforms.LocalUser();
        static Dictionary<string, double> progress = new Dictionary<string, double>();
        static Dictionary<string, long> scores = new Dictionary<string, long>();

        public static SocialPlatforms.LocalUser localUser { get { return user; } }

        internal static void clear()
        {
            user = new SocialPlatforms.LocalUser();
            progress.Clear();
            scores.Clear();
        }

        public static void ReportProgress(string id, double percent, Action<bool> callback)
        {
            progress[id] = Math.Max(percent, progress.GetValueOrDefault(id));
            Debug.Log("Social: achievement " + id + " at " + percent);
            callback(true);
        }

        // A leaderboard keeps the best score reported to it.
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = Math.Max(score, scores.GetValueOrDefault(board));
            Debug.Log("Social: score " + score + " to " + board);
            callback(true);
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log("Achievements: " + progress.Count);
            foreach (KeyValuePair<string, double> kv in progress)
                Debug.Log("  " + kv.Key + " " + kv.Value + "%");
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("Leaderboards: " + scores.Count);
            foreach (KeyValuePair<string, long> kv in scores)
                Debug.Log("  " + kv.Key + " " + kv.Value);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    // The signed-in player of the sign-in service.
    public class LocalUser
    {
        public void Authenticate(Action<bool> callback)
        {
            Debug.Log("Social: signed in");
            callback(true);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Image : Graphic
    {
    }

    public class Text : Graphic
    {
        public string text = "";
    }
}

// Namespaces the game names in its usings and takes nothing from.
namespace UnityEngine.SceneManagement
{
    class Unused
    {
    }
}
