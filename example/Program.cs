// The start, in the host's place: builds the scenes, runs the steps typed in, prints the screen.
using UnityEngine;

public static class Program {

	/// <summary>
	/// Each line read is one step, and Show prints the screen after it. The loop ends when ReadLine
	/// gives null at the end of input.
	/// </summary>
	public static void Main () {
		Start();
		string line;
		while ((line = Console.ReadLine()) != null) {
			Step(line);
			Show();
		}
	}

	public static void Start () {
		// Engine.Load clears the scene and calls the entry for the name. Calling Start again
		// registers both levels anew and reloads Title.
		Engine.levels["Title"] = () => Make("title").AddComponent<StartScript>();
		Engine.levels["Level1"] = Level1;
		Engine.Load("Title");
	}

	// Runs "frames [word ...]"; what the words do not name is released.
	public static void Step (string line) {
		var words = line.Split(' ');
		// Axes and held buttons are cleared at each step, so a step must list all the input held
		// during it. Released buttons are cleared after each frame instead.
		Input.axes.Clear();
		Input.held.Clear();
		foreach (var word in words) {
			// "mouse=890,540" splits into mouse, 890 and 540, and "h=1" into h and 1. Words with
			// other heads, such as the frame count or click, fall through the switch.
			var value = word.Split('=', ',');
			switch (value[0]) {
				case "h":
				case "v": Input.axes[value[0] == "h" ? "Horizontal" : "Vertical"] = float.Parse(value[1]); break;
				case "mouse": Input.mousePosition = new Vector3(float.Parse(value[1]), float.Parse(value[2]), 0f); break;
				case "hold": Input.held.Add(value[1]); break;
				case "up": Input.released.Add(value[1]); break;
			}
		}
		// A click, like an up=, counts only in the first frame of the step, since the loop clears
		// both after each frame.
		Input.mouseDown = words.Contains("click");
		// The first word is the frame count. "0 gizmos" runs no frame, and a first word that is
		// not a number throws from int.Parse.
		for (int i = int.Parse(words[0]); i > 0; i--) {
			Engine.Frame();
			Input.mouseDown = false;
			Input.released.Clear();
		}
		if (words.Contains("gizmos")) {
			Engine.objects.ForEach(o => o.SendMessage("OnDrawGizmos"));
		}
	}

	public static void Show () {
		// Gives one flag for each object with a CreatureFish, in scene order. OfType drops the
		// nulls from all other objects.
		var tagged = Engine.objects.Select(o => o.GetComponent<CreatureFish>()?.tagged).OfType<bool>();
		Console.WriteLine("t={0:0.00} level={1} over={2} won={3} tagged={4}", Engine.time, Engine.level, Ship.gameOver, Ship.gameWon, string.Join(",", tagged));
		foreach (var o in Engine.objects) {
			var parent = o.transform.parent;
			// The position prints as x,y to two places, and the rotation as whole degrees of z.
			Console.WriteLine("  {0} {1} {2:0}{3}{4}{5}", o.name, o.transform.position, o.transform.rotation.z, parent == null ? "" : " child of " + parent.gameObject.name,
				o.activeSelf ? "" : " inactive", o.renderer?.enabled == false ? " hidden" : "");
		}
	}

	/// <summary>
	/// Adding the object to Engine.objects is what gives it Start, Update, physics and trigger
	/// checks in each frame.
	/// </summary>
	static GameObject Make (string name, float x = 0f, float y = 0f) {
		var made = new GameObject(name);
		made.transform.position = new Vector3(x, y, 0f);
		Engine.objects.Add(made);
		return made;
	}

	static void Level1 () {
		var ship = Make("ship").AddComponent<Ship>();
		ship.gameObject.AddComponent<Rigidbody2D>();
		ship.gameObject.AddComponent<Collider>();
		var shipCollider = ship.gameObject.AddComponent<ShipCollider>();
		shipCollider.gameOverText = Make("gameOverText");
		shipCollider.gameWonText = Make("gameWonText");
		shipCollider.gameOverText.SetActive(false);
		shipCollider.gameWonText.SetActive(false);
		ship.flareCoolDown = 1f;
		ship.tagCoolDown = 2f;
		ship.turnSpeed = 5f;
		ship.forwardSpeed = 5f;
		ship.breakDrag = 5f;
		ship.maxVelocity = 3f;
		ship.turret = Make("turret").transform;
		// The parent is set while both are at 0,0, so the turret keeps no offset and stays at the
		// ship's place.
		ship.turret.parent = ship.transform;
		ship.shipShadow = Make("shipShadow").transform;
		ship.turretShadow = Make("turretShadow").transform;
		ship.flareText = Make("flareText");
		ship.tagText = Make("tagText");
		ship.flareText.AddComponent<Renderer>().enabled = ship.tagText.AddComponent<Renderer>().enabled = false;

		// Prefabs stay outside the scene.
		var flare = (ship.flare = new GameObject("flare")).AddComponent<Flare>();
		flare.speed = 8f;
		flare.bigLight = new GameObject("bigLight");
		flare.bigLight.AddComponent<BigLight>();
		var etag = (ship.etag = new GameObject("etag")).AddComponent<ETagProjectile>();
		etag.speed = 10f;
		etag.staticTag = new GameObject("tag") { tag = "Tag" }.transform;
		etag.staticTag.gameObject.AddComponent<ElectronicTag>();
		etag.staticTag.gameObject.AddComponent<Collider>().radius = 0.2f;

		ship.fish = new[] { Fish("fish1", -5f, 3f), Fish("fish2", 5f, -3f) };
		Make("spot").AddComponent<MoveSpot>();
		Make("weather").AddComponent<WeatherAndSuch>().waves1 = Make("waves1").transform;
	}

	// Swims a triangle about x, y in 30 s, clear of the ship.
	static CreatureFish Fish (string name, float x, float y) {
		// For fish1 at -5,3 the corners are -6,2, -4,2 and -5,4.
		var corners = new[] { Make(name + "a", x - 1f, y - 1f), Make(name + "b", x + 1f, y - 1f), Make(name + "c", x, y + 1f) }
			.Select(c => c.AddComponent<Gizmo>().transform).ToArray();
		// The fish starts on the first corner, where its path begins.
		var fish = Make(name, x - 1f, y - 1f);
		fish.tag = "Fish";
		fish.AddComponent<Collider>();
		var swim = fish.AddComponent<PathExample>();
		// Appending the first corner closes the path, so its three legs lead back to the start.
		swim.path = corners.Append(corners[0]).ToArray();
		swim.movetime = 30f;
		return fish.AddComponent<CreatureFish>();
	}
}
