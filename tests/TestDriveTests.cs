/*
 * Checks the five earlier controllers in the test-drive scene, where one kinematic, gravity-free
 * car starts at the origin on a wide floor, heading +z toward a wall at z 30.
 */
using UnityEngine;
using Xunit;

// The earlier car controllers, each in the example's test-drive scene.
public class TestDriveTests {
	static GameObject car => GameObject.FindGameObjectWithTag("Player");

	// The car's course in degrees from +z over 0.2 s after the commands; it must move.
	static float Course(params string[] commands) {
		foreach (var c in commands) Program.Command(c);
		var from = car.transform.position;
		Program.Command("wait 0.2");
		var d = car.transform.position - from;
		Assert.True(d.magnitude > 0.5f);
		// 0 degrees is +z and 90 is +x, as Atan2(x, z) measures it.
		return MathF.Atan2(d.x, d.z) * 180 / MathF.PI;
	}

	[Theory]
	[InlineData("PlayerScript", true)]
	[InlineData("NewPlayerScript", true)]
	[InlineData("NewPlayerScript1", true)]
	[InlineData("NewPlayerScript2", false)]
	[InlineData("NewPlayerScript3", false)]
	public void EachControllerDrivesForwardAndATapTurnsIt(string controller, bool turnsBack) {
		Program.Start(controller);
		Assert.Equal(0, Course("wait 1"), 1);
		Assert.InRange(Course("tap", "wait 1"), 5, 120);
		// Controllers without turnsBack are expected to stay turned between 15 and 120 degrees
		// after each further tap.
		if (turnsBack) Assert.Equal(0, Course("tap", "wait 2"), 1);
		else for (int i = 0; i < 2; i++) Assert.InRange(Course("tap", "wait 2"), 15, 120);
	}

	[Fact]
	public void NewPlayerScriptDropsItsCarAtTheWall() {
		Program.Start("NewPlayerScript");
		// The car is still kinematic and a trigger after 5 s; the drop, with gravity and a solid
		// box, is expected within 2 s more.
		Program.Command("wait 5");
		Assert.True(car.GetComponent<Rigidbody>().isKinematic && car.GetComponent<BoxCollider>().isTrigger);
		Program.Command("wait 2");
		Assert.True(car.GetComponent<Rigidbody>().useGravity && !car.GetComponent<Rigidbody>().isKinematic && !car.GetComponent<BoxCollider>().isTrigger);
	}
}
