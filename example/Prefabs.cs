// Builds the prefabs GameLogic pools: traffic, roadside objects, palms and pick-ups, each kept out of the scene.
using UnityEngine;

public static class Prefabs
{
	// A root holding the script, an unrotated gizmo the container moves along, and the container.
	static GameObject shell(string name, out Transform gizmo, out GameObject container) {
		GameObject root = Make.obj(name);
		gizmo = Make.obj("Gizmo", root.transform).transform;
		container = Make.obj("Container", root.transform);
		return root;
	}

	// A car in traffic: body, and one collider (with EnemyCollider) the size of a car.
	public static Enemy enemy(string name, float mass, float speed, bool isCop) {
		Transform gizmo;
		GameObject container;
		GameObject root = shell(name, out gizmo, out container);
		Enemy enemy = root.AddComponent<Enemy>();
		Make.mesh(name.ToLowerInvariant() + "_body", container.transform, 0f, 0.8f, 0f);
		float length = name == "Truck" ? 7f : 4.5f;
		Collider c = Make.colliderChild("EnemyCollider", container.transform, 0f, 0f, 0f, 2f, 1.6f, length);
		c.gameObject.AddComponent<EnemyCollider>()._enemy = enemy;
		enemy._container = container;
		enemy._gizmo = gizmo;
		enemy._colliders = new Collider[] { c };
		enemy._mass = mass;
		enemy._speed = speed;
		enemy._isCop = isCop;
		Host.markPrefab(root);
		return enemy;
	}

	static OtherEnvironmentObject environmentObject(string name, float mass, out GameObject container) {
		Transform gizmo;
		GameObject root = shell(name, out gizmo, out container);
		OtherEnvironmentObject oeo = root.AddComponent<OtherEnvironmentObject>();
		oeo._container = container;
		oeo._gizmo = gizmo;
		oeo._mass = mass;
		return oeo;
	}

	static Collider environmentCollider(OtherEnvironmentObject oeo, string name, float x, float z, float sx, float sy, float sz) {
		Collider c = Make.colliderChild(name, oeo._container.transform, x, 0f, z, sx, sy, sz);
		c.gameObject.AddComponent<OtherEnvironmentObjectCollider>()._otherEnvironmentObject = oeo;
		return c;
	}

	// A bridge over the road: a deck overhead and a pillar on each side beyond the road's edge.
	public static OtherEnvironmentObject bridge() {
		GameObject container;
		OtherEnvironmentObject oeo = environmentObject("Bridge", 5000f, out container);
		oeo._isBridge = true;
		Make.mesh("bridge_deck", container.transform, 0f, 6f, 0f);
		oeo._colliders = new Collider[] {
			environmentCollider(oeo, "PillarLeft", -7.5f, 0f, 1.5f, 6f, 2f),
			environmentCollider(oeo, "PillarRight", 7.5f, 0f, 1.5f, 6f, 2f)
		};
		Host.markPrefab(oeo.gameObject);
		return oeo;
	}

	// A house beside the road; its lane puts the container at x -10/-11 or 13/14 by its type.
	public static OtherEnvironmentObject house(int type) {
		GameObject container;
		OtherEnvironmentObject oeo = environmentObject("House" + type, 5000f, out container);
		oeo._isHouse = true;
		oeo._internalHouseType = type;
		Make.mesh("house" + type, container.transform, 0f, 2.5f, 0f);
		oeo._colliders = new Collider[] { environmentCollider(oeo, "HouseCollider", 0f, 0f, 5f + type, 5f, 8f) };
		Host.markPrefab(oeo.gameObject);
		return oeo;
	}

	// A wrecked car on the verge at x -6 or 6, turned at random.
	public static OtherEnvironmentObject brokenCar() {
		GameObject container;
		OtherEnvironmentObject oeo = environmentObject("BrokenCar", 1000f, out container);
		oeo._isBrokenCar = true;
		Make.mesh("broken_car", container.transform, 0f, 0.7f, 0f);
		oeo._colliders = new Collider[] { environmentCollider(oeo, "BrokenCarCollider", 0f, 0f, 2f, 1.4f, 4.2f) };
		Host.markPrefab(oeo.gameObject);
		return oeo;
	}

	// A pit at x -4.4 or 4.4 that takes the outer lane on its side.
	public static OtherEnvironmentObject pit() {
		GameObject container;
		OtherEnvironmentObject oeo = environmentObject("Pit", 2000f, out container);
		oeo._isPit = true;
		Make.mesh("pit", container.transform, 0f, 0f, 0f);
		Collider c = Make.colliderChild("PitCollider", container.transform, 0f, 0f, 0f, 3.6f, 1f, 6f);
		c.center = new Vector3(0f, 0f, 0f);
		c.gameObject.AddComponent<OtherEnvironmentObjectCollider>()._otherEnvironmentObject = oeo;
		oeo._colliders = new Collider[] { c };
		Host.markPrefab(oeo.gameObject);
		return oeo;
	}

	// A palm, cactus or fir: a trunk collider (with PalmCollider) of the given width.
	public static Palm palm(string name, float trunk) {
		Transform gizmo;
		GameObject container;
		GameObject root = shell(name, out gizmo, out container);
		Palm palm = root.AddComponent<Palm>();
		Make.mesh(name.ToLowerInvariant(), container.transform, 0f, 2f, 0f);
		Collider c = Make.colliderChild("PalmCollider", container.transform, 0f, 0f, 0f, trunk, 4f, trunk);
		c.gameObject.AddComponent<PalmCollider>()._palm = palm;
		palm._container = container;
		palm._gizmo = gizmo;
		palm._colliders = new Collider[] { c };
		Host.markPrefab(root);
		return palm;
	}

	// A coin or a health pack: a spinning body (MeshFilter and Renderer) and a collider with PowerUpCollider.
	public static PowerUp powerUp(string name, bool isCoin) {
		Transform gizmo;
		GameObject container;
		GameObject root = shell(name, out gizmo, out container);
		PowerUp powerUp = root.AddComponent<PowerUp>();
		GameObject body = Make.mesh(name.ToLowerInvariant() + "_body", container.transform, 0f, 0.6f, 0f);
		Collider c = Make.colliderChild(name + "Collider", container.transform, 0f, 0.1f, 0f, 1f, 1f, 1f);
		c.gameObject.AddComponent<PowerUpCollider>()._powerUp = powerUp;
		powerUp._container = container;
		powerUp._gizmo = gizmo;
		powerUp._powerUpBody = body.GetComponent<MeshFilter>();
		powerUp._colliders = new Collider[] { c };
		powerUp._isCoin = isCoin;
		powerUp._isHealthPack = !isCoin;
		Host.markPrefab(root);
		return powerUp;
	}
}
