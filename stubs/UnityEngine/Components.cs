// Stand-in for the Unity engine: colliders, renderers, materials, audio, particles, lights and GUI textures as plain state holders.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		// Host-set box, in the object's local space.
		public Vector3 size = Vector3.one;
		public Vector3 center;

		// The axis-aligned world box around the collider's transformed corners.
		public Bounds bounds {
			get {
				Vector3 e = size * 0.5f;
				Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
				for (int i = 0; i < 8; i++) {
					Vector3 corner = center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
					Vector3 w = transform.TransformPoint(corner);
					min = Vector3.Min(min, w);
					max = Vector3.Max(max, w);
				}
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}
	}

	public class Texture : Object { }

	public class Mesh : Object { }

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;

		public Material() { }
		public Material(Material source) {
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		bool own;

		// Gives this renderer its own copy of the material on first use, as Unity does.
		public Material material {
			get {
				if (!own) {
					sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
					own = true;
				}
				return sharedMaterial;
			}
			set {
				sharedMaterial = value;
				own = false;
			}
		}

		internal override Component copy() {
			Renderer r = (Renderer)base.copy();
			r.own = false;
			return r;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public bool mute;
		public AudioClip clip;
		public bool isPlaying;
		// Host side: the last clip played once and how many were.
		public AudioClip lastOneShot;
		public int oneShots;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale) {
			lastOneShot = clip;
			oneShots++;
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying = true;
		public bool isPaused;
		public Color startColor { get; set; } = Color.white;

		public void Play() { isPlaying = true; isPaused = false; }
		public void Pause() { isPlaying = false; isPaused = true; }
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public enum KeyCode { None, Escape }

	public enum RuntimePlatform { OSXPlayer, IPhonePlayer, Android }

	public enum ScreenOrientation { Portrait, PortraitUpsideDown }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}
}
