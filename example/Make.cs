// Helpers the scene builders use to make objects, components and blank placeholder assets.
using UnityEngine;

public static class Make
{
	// An object at a local position under a parent (or at a world position without one).
	public static GameObject obj(string name, Transform parent, float x, float y, float z) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.SetParent(parent, false);
		}
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static GameObject obj(string name, Transform parent) {
		return obj(name, parent, 0f, 0f, 0f);
	}

	public static GameObject obj(string name) {
		return obj(name, null, 0f, 0f, 0f);
	}

	// A box collider of the given size around a centre in the object's own space.
	public static Collider box(GameObject go, float sx, float sy, float sz, float cx, float cy, float cz) {
		Collider c = go.AddComponent<Collider>();
		c.size = new Vector3(sx, sy, sz);
		c.center = new Vector3(cx, cy, cz);
		return c;
	}

	// A child holding a collider, as the scripts' collider arrays expect.
	public static Collider colliderChild(string name, Transform parent, float x, float y, float z, float sx, float sy, float sz) {
		GameObject go = obj(name, parent, x, y, z);
		return box(go, sx, sy, sz, 0f, sy * 0.5f, 0f);
	}

	// A Renderer with the given material (a blank one when null).
	public static Renderer renderer(GameObject go, Material m) {
		Renderer r = go.AddComponent<Renderer>();
		r.sharedMaterial = m != null ? m : material("blank", Color.white);
		return r;
	}

	// A child that only draws: a mesh placeholder with its own Renderer.
	public static GameObject mesh(string name, Transform parent, float x, float y, float z) {
		GameObject go = obj(name, parent, x, y, z);
		MeshFilter f = go.AddComponent<MeshFilter>();
		f.mesh = new Mesh();
		f.mesh.name = name;
		renderer(go, null);
		return go;
	}

	public static Material material(string name, Color c) {
		Material m = new Material();
		m.name = name;
		m.color = c;
		return m;
	}

	public static Texture texture(string name) {
		Texture t = new Texture();
		t.name = name;
		return t;
	}

	public static AudioClip clip(string name) {
		AudioClip a = new AudioClip();
		a.name = name;
		return a;
	}

	public static AudioSource audio(GameObject go, string clipName) {
		AudioSource s = go.AddComponent<AudioSource>();
		if (clipName != null) {
			s.clip = clip(clipName);
		}
		return s;
	}

	public static GUITexture guiTexture(string name, Color c) {
		GameObject go = obj(name);
		GUITexture g = go.AddComponent<GUITexture>();
		g.color = c;
		return g;
	}

	public static Light light(string name, float x, float y, float z) {
		GameObject go = obj(name, null, x, y, z);
		go.transform.eulerAngles = new Vector3(50f, -30f, 0f);
		return go.AddComponent<Light>();
	}
}
