// The start: plays Unity's part.
using UnityEngine;

public class Program {
	public static GameObject globe, quad;

	public static void Build () {
		// The scene list is static, so without this a second Build would keep the old objects and
		// their scripts.
		GameObject.scene.Clear();
		GameObject camera = new GameObject();
		camera.transform.position = new(0, 0, -2);
		Camera.main = camera.AddComponent<Camera>();
		camera.AddComponent<resFix>();
		globe = new GameObject();
		globe.AddComponent<Rigidbody>();
		globe.AddComponent<SphereCollider>();
		globe.AddComponent<rotatescript>();
		quad = new GameObject();
		Vector3 n = new(0, 0, -1);
		Vector2[] uv = { new(0, 0), new(0, 1), new(1, 1), new(1, 0) };
		// A unit square in the plane z = 0, with normals facing the camera at z = -2.
		quad.AddComponent<MeshFilter>().mesh = new() { vertices = Array.ConvertAll(uv, p => new Vector3(p.x, p.y, 0)), uv = uv, normals = [n, n, n, n], triangles = [0, 1, 2, 0, 2, 3] };
		quad.AddComponent<doublesidedmeshscript>();
	}

	public static void Call (string message) {
		// GetMethod finds only public methods, so a message method that is not public never runs.
		foreach (MonoBehaviour script in GameObject.scene.OfType<MonoBehaviour>()) script.GetType().GetMethod(message)?.Invoke(script, null);
	}

	// A frame a point, Began then Moved, and one more, Ended
	public static void Play (params string[] points) {
		for (int i = 0; i <= points.Length; i++) {
			// Needs at least one point, each given as "x,y" and parsed in the current culture.
			float[] xy = Array.ConvertAll(points[Math.Min(i, points.Length - 1)].Split(','), float.Parse);
			Input.touches = [new Touch { phase = i == 0 ? TouchPhase.Began : i < points.Length ? TouchPhase.Moved : TouchPhase.Ended, position = new(xy[0], xy[1]) }];
			Call("Update");
			MonoBehaviour.RunCoroutines();
			Console.WriteLine($"rotation {globe.transform.rotation}");
		}
	}

	public static void Main (string[] args) {
		Build();
		Mesh mesh = quad.GetComponent<MeshFilter>().mesh;
		void Print () => Console.WriteLine($"{mesh.vertices.Length} vertices, normals {string.Join(" ", mesh.normals)}, triangles {string.Join(" ", mesh.triangles)}");
		Print();
		Call("Awake");
		Call("Start");
		Print();
		Console.WriteLine($"screen {Screen.width}x{Screen.height}, fullscreen {Screen.fullScreen}");
		Play(args.Length > 0 ? args : ["512,384", "560,384", "600,384"]);
		Console.WriteLine($"angularVelocity {globe.GetComponent<Rigidbody>().angularVelocity}");
	}
}
