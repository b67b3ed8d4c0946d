using UnityEngine;
using Xunit;

public class ScriptsTests {
	Rigidbody body;

	/// <summary>
	/// xUnit makes a new instance for each test, so every test starts from a fresh Build, Awake and
	/// Start.
	/// </summary>
	public ScriptsTests () {
		Program.Build();
		body = Program.globe.GetComponent<Rigidbody>();
		Program.Call("Awake");
		Program.Call("Start");
	}

	[Fact]
	public void StartMakesTheMeshDoubleSided () {
		Mesh mesh = Program.quad.GetComponent<MeshFilter>().mesh;
		Assert.Equal(mesh.vertices[..4], mesh.vertices[4..]);
		Assert.Equal(mesh.uv[..4], mesh.uv[4..]);
		Assert.Equal(1, mesh.normals[7].z);
		// Each back triangle reuses a front one with its last two indices swapped, which reverses
		// the winding.
		Assert.Equal(new[] { 0, 1, 2, 0, 2, 3, 4, 6, 5, 4, 7, 6 }, mesh.triangles);
	}

	[Fact]
	public void StartAsksFor1024x768Fullscreen () {
		Assert.Equal((1024, 768, true), (Screen.width, Screen.height, Screen.fullScreen));
	}

	[Fact]
	public void ADragToTheRightTurnsTheGlobeAboutMinusY () {
		Program.Play("512,384", "530,384", "550,384", "570,384");
		Vector3 spin = body.angularVelocity;
		Assert.True(Program.globe.transform.rotation.q.Y < 0 && spin.y < 0 && spin.x == 0 && spin.z == 0);
	}

	[Fact]
	public void AwakeRaisesZeroAveragesSoATapLeavesAFiniteSpin () {
		Program.globe.GetComponent<rotatescript>().numberAverages = 0;
		Program.Call("Awake");
		Program.Play("512,384");
		Assert.True(float.IsFinite(body.angularVelocity.sqrMagnitude));
	}

	[Fact]
	public void AMissStopsTheSpinAndTurnsNothing () {
		body.angularVelocity = new(0, 1, 0);
		Program.Play("10,10", "50,10");
		Assert.Equal(Quaternion.identity, Program.globe.transform.rotation);
		Assert.Equal(Vector3.zero, body.angularVelocity);
	}
}
