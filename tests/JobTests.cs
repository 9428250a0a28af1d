/*
 * Drives Program's Start, Step and Show as the console loop does, and checks the printed screen.
 * Play reloads Title, releases Jump for one frame to reach Level1, then runs each given step and
 * returns only the last step's screen. Then gives each step a new StringWriter, so its text holds
 * that step's Debug.Log lines as well as the screen. Find fetches a scene object's transform so a
 * test can place it between steps.
 */
using UnityEngine;
using Xunit;

// The jobs through the start; its scene is static, so they stay in one class, run in turn.
public class JobTests {

	static string Play (params string[] steps) {
		Program.Start();
		return steps.Aggregate(Then("1 up=Jump"), (screen, step) => Then(step));
	}

	static string Then (string step) {
		var output = new StringWriter();
		Console.SetOut(output);
		Program.Step(step);
		Program.Show();
		return output.ToString();
	}

	static Transform Find (string name) => Engine.objects.First(o => o.name == name).transform;

	[Fact]
	public void TitleLoadsLevel1OnJumpReleased () {
		Program.Start();
		Assert.Contains("level=Title", Then("5 hold=Jump"));
		Assert.Contains("level=Level1", Then("1 up=Jump"));
	}

	/// <summary>
	/// Each row gives a pattern for the screen after its last step, followed by the steps run after
	/// Level1 loads. For example, mouse=890,540 maps to world 1,1, since (890-800)/90 and
	/// (540-450)/90 are both 1. The turret therefore faces up and to the right, at -45 degrees.
	/// </summary>
	[Theory]
	// Steering, with speed held to maxVelocity
	[InlineData("ship 0.00,0.00 -", "10 h=1")]
	[InlineData("ship 0.00,-0.30", "25 v=-1")]
	[InlineData("ship 0.00,5.70 (.|\n)*shipShadow 0.00,5.65", "100 v=1", "50 hold=Jump")]
	// Turret and spot
	[InlineData("turret 0.00,0.00 -45 child of ship(.|\n)*spot 1.00,1.00", "1 mouse=890,540")]
	// Flares, one a cool-down
	[InlineData("flareText \\S* 0\n(.|\n)*waves1 \\S* 0\n  bigLight.Clone. 2.00,0.00 0\n$", "1 click mouse=980,450", "49 click")]
	[InlineData("flareText \\S* 0 hidden", "1 click mouse=980,450", "50")]
	// Tags: on open water, on a fish, on both fish
	[InlineData("tagText \\S* 0\n(.|\n)*tag.Clone. 0.00,5.00", "1 click hold=Fire1 mouse=800,900", "30")]
	[InlineData("waves1 \\S* 0\n$", "1 click hold=Fire1 mouse=800,900", "40")]
	[InlineData("tagged=True,False(.|\n)*tag.Clone. .* child of fish1", "1 click hold=Fire1 mouse=260,630", "100")]
	[InlineData("won=True(.|\n)*gameWonText \\S* 0\n", "1 click hold=Fire1 mouse=260,630", "100", "1 click hold=Fire1 mouse=1199,90", "50")]
	// Esc before the end
	[InlineData("flare.Clone.", "1 click mouse=980,450", "1 up=Esc")]
	// Fish loops and gizmos
	[InlineData("fish1 -5.[78].,2.00 -(89|90)\n", "50")]
	[InlineData("fish1 -5.[78].,2.00", "1550")]
	[InlineData("sphere at -6.00,2.00 radius 0.25(.|\n)*line 5.00,-2.00 to 4.00,-4.00", "0 gizmos")]
	public void ScreenShowsTheJob (string expected, params string[] steps) {
		Assert.Matches(expected, Play(steps));
	}

	[Fact]
	public void ShipWrapsAtTheEdges () {
		Play();
		Find("ship").position = new Vector3(8.75f, 5.85f, 0f);
		Assert.Contains("ship -8.70,-5.60", Then("1"));
	}

	[Fact]
	public void TouchingAFishEndsTheGameAndEscRestarts () {
		Play();
		// Both colliders have radius 0.5 and now lie 0 apart, so the next frame sends
		// OnTriggerEnter to each of them.
		Find("ship").position = Find("fish2").position;
		Assert.Matches("Touching fish!\n.*over=True(.|\n)*gameOverText \\S* 0\n", Then("2"));
		Then("1 up=Esc");
		Assert.Contains("over=False won=False tagged=False,False", Then("1"));
	}

	[Fact]
	public void ShipStopsWithinTwoFramesOfTheEnd () {
		Play("50 v=1");
		Find("ship").position = Find("fish2").position;
		Then("3");
		Assert.Equal(0f, Find("ship").rigidbody2D.velocity.magnitude);
	}
}
