// The host's part of the game, as the Unity player does it: it builds each scene that the scripts load by name,
// steps frames of 1/30 s and feeds the input that it reads from standard input, one command a line.
using System;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Program {
	/// <summary>
	/// One frame lasts 1/30 s, and every command steps whole frames of this length, so 0.1 s is 3
	/// frames and 1 s is 30.
	/// </summary>
	const float frame = 1f / 30;
	// The camera and the screen controls stand here, far from the world; a pixel is a unit.
	static readonly Vector3 screen = new Vector3(0, 0, -1000);

	/// <summary>
	/// Boots before reading anything, then answers each standard-input line in turn with whatever
	/// Run prints; when input ends, Quit destroys every remaining object so that their OnDestroy
	/// scripts run.
	/// </summary>
	public static void Main() {
		Boot();
		string line;
		while ((line = Console.ReadLine()) != null) Console.Write(Run(line));
		Application.Quit();
	}

	/// <summary>Loads the boot scene, which passes on to the level screen.</summary>
	public static void Boot() {
		// Each scene name maps to a builder. Application.Step calls it at the end of the frame in
		// which the level was loaded, after destroying the objects that are not kept. The names
		// must match those passed to LoadLevel, or the dictionary lookup throws.
		Application.scenes["boot"] = () => Add<startLoadingScript>("startLoading");
		Application.scenes["levelScreen"] = LevelScreen;
		Application.scenes["storeScreen"] = StoreScreen;
		Application.scenes["menuToGame"] = () => Add<menuLoadGameScript>("menuLoadGame");
		Application.scenes["GTATANK"] = Game;
		Application.scenes["gameToMenu"] = () => Add<gameLoadMenuScript>("gameLoadMenu");
		// LoadLevel only records the name, so the boot scene exists only after the first frame has
		// stepped.
		Application.LoadLevel("boot");
		// One frame builds the boot scene, one runs its Start, one the level screen's.
		Frames(3 * frame);
	}

	/// <summary>Runs one command and gives back what it prints.</summary>
	public static string Run(string line) {
		// Any run of spaces separates words, and a blank line prints nothing.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return "";
		// The second word is looked up as an object name for every command, though only click,
		// touch and show use the result.
		var target = words.Length > 1 ? GameObject.scene.Find(g => g.name == words[1]) : null;
		// Click and touch always need a named object, and show needs one only when a name follows
		// it. For example, 'show' alone lists the texts, while 'show ghost' with no such object,
		// or 'click' with no name, prints 'no object named' followed by the name or by nothing.
		var named = words[0] is "click" or "touch" || words[0] == "show" && words.Length > 1;
		if (named && target == null) return $"no object named {words.ElementAtOrDefault(1)}\n";
		// Badly formed arguments become 'cannot read': 'wait x' fails float parsing, 'wait' alone
		// indexes past the words, and an unknown touch phase fails Enum.Parse.
		try {
			switch (words[0]) {
				case "wait":
					Frames(float.Parse(words[1]));
					return "";
				case "click":
					// The pointer is placed on the object's screen point and the button release is
					// raised for one command's frame; Frames clears it afterwards.
					Input.mousePosition = ScreenPoint(target, 0, 0);
					Input.mouseButtonUp = true;
					Frames(frame);
					return "";
				case "touch":
					// The words after the phase are numbers: a first pair is a pixel offset from
					// the object, and an odd count makes the last one a duration in seconds. For
					// example, 'touch leftScreen Moved 0 100 1' gives offset (0, 100) held for 1
					// s, which is 30 frames. A lone number is only a duration, and 'touch
					// buttonClimb Began' gives no offset and one frame.
					var numbers = words.Skip(3).Select(float.Parse).ToArray();
					var offset = numbers.Length >= 2 ? numbers : new float[] { 0, 0 };
					var point = ScreenPoint(target, offset[0], offset[1]);
					Input.touches = new[] { new Touch { position = new Vector2(point.x, point.y), phase = Enum.Parse<TouchPhase>(words[2], true) } };
					Frames(numbers.Length % 2 == 1 ? numbers[^1] : frame);
					return "";
				case "key":
					// The key counts as pressed only during this one frame.
					Input.keyDown = words[1];
					Frames(frame);
					return "";
				case "show":
					return target == null ? Texts() : Describe(target);
			}
		} catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) {
			return $"cannot read: {line}\n";
		}
		// Reached only by a first word that no case handles.
		return $"unknown command: {words[0]}\n";
	}

	static void Frames(float seconds) {
		// Rounds the seconds to the nearest whole frame count but steps at least one frame, so
		// 'wait 0.01' still runs a frame. Input set by the command stays in place through every
		// step and is cleared only after the last one, so a touch with a duration repeats on each
		// frame.
		for (int i = Math.Max(1, (int)Math.Round(seconds / frame)); i > 0; i--) Application.Step(frame);
		Input.mouseButtonUp = false;
		Input.keyDown = null;
		Input.touches = new Touch[0];
	}

	/// <summary>
	/// Converts an object's world position into the pixel that Camera.ScreenPointToRay maps back
	/// onto it. The camera sits at screen, so a control made at screen + (240, 60, 10) is reached
	/// at pixel (240, 60), plus any offset dx, dy.
	/// </summary>
	static Vector3 ScreenPoint(GameObject target, float dx, float dy) {
		var p = target.transform.position - screen;
		return new Vector3(p.x + dx, p.y + dy, 0);
	}

	/// <summary>
	/// After the level name, lists the text of every enabled font on an active object, in scene
	/// order; hidden texts are simply absent.
	/// </summary>
	static string Texts() {
		var text = new StringBuilder($"scene: {Application.loadedLevelName}\n");
		foreach (var g in GameObject.scene.Where(g => g.active)) {
			var font = g.GetComponent<exSpriteFont>();
			if (font != null && font.enabled) text.Append($"{g.name}: {font.text}\n");
		}
		return text.ToString();
	}

	/// <summary>
	/// Describes one object whether or not it is active; the text part is added only when the
	/// object carries a font.
	/// </summary>
	static string Describe(GameObject g) {
		var font = g.GetComponent<exSpriteFont>();
		return $"{g.name}: active {g.active}, position {g.transform.position}, angles {g.transform.eulerAngles}" + (font == null ? "\n" : $", text {font.text}\n");
	}

	/// <summary>
	/// Sets the parent before the local position, so at is measured from the parent, or from the
	/// world origin when there is none.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, Vector3 at = default, string tag = "Untagged") {
		var g = new GameObject(name) { tag = tag };
		g.transform.parent = parent?.transform;
		g.transform.localPosition = at;
		return g;
	}

	static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();

	static GameObject Text(string name, string text = "", GameObject parent = null, string tag = "Untagged") {
		var g = Make(name, parent, default, tag);
		g.AddComponent<exSpriteFont>().text = text;
		return g;
	}

	/// <summary>A control on the screen at pixel x, y, depth units in front of the camera.</summary>
	static GameObject Control(string name, float x, float y, float width = 40, float height = 40, float depth = 10, GameObject parent = null) {
		var g = Make(name, parent, screen + new Vector3(x, y, depth));
		g.AddComponent<Collider>().size = new Vector3(width, height, 1);
		return g;
	}

	static GameObject Animated(string name, GameObject parent = null) {
		var g = Make(name, parent);
		g.AddComponent<Animation>();
		return g;
	}

	static T Prefab<T>(string name) where T : Component, new() {
		var c = Make(name).AddComponent<T>();
		c.gameObject.AsPrefab();
		return c;
	}

	/// <summary>Every inspector reference still empty gets a plain object named after its field, as the scene holds one.</summary>
	static void Fill(MonoBehaviour script) {
		// Only public instance fields that are still null are filled, so each builder assigns its
		// real controls first and calls Fill afterwards; fields of any other type stay untouched.
		foreach (var field in script.GetType().GetFields().Where(f => !f.IsStatic && f.GetValue(script) == null)) {
			if (field.FieldType == typeof(GameObject)) field.SetValue(script, Make(field.Name));
			if (field.FieldType == typeof(AudioSource)) field.SetValue(script, Add<AudioSource>(field.Name));
			if (field.FieldType == typeof(AudioClip)) field.SetValue(script, new AudioClip());
		}
	}

	/// <summary>
	/// The MainCamera tag is what Camera.main looks up.
	/// </summary>
	static void Camera() => Make("camera", null, screen, "MainCamera").AddComponent<Camera>();

	static void LevelScreen() {
		Camera();
		var ui = Add<UILevelScreen>("UILevelScreen");
		ui.buttonStartScreenPlay = Control("buttonStartScreenPlay", 240, 60);
		ui.buttonLevelLeft = Control("buttonLevelLeft", 160, 160);
		ui.buttonLevelRight = Control("buttonLevelRight", 320, 160);
		ui.levelNumDisplay = Text("levelNumDisplay");
		ui.bestScoreDisplay = Text("bestScoreDisplay");
		ui.newRecordDisplay = Text("newRecordDisplay", "new record");
		Fill(ui);
		Text("levelScreenTitle").AddComponent<levelScreenTitleScript>();
		var music = Make("music", tag: "music");
		music.AddComponent<playMusic>();
		music.AddComponent<AudioSource>();
	}

	static void StoreScreen() {
		Camera();
		var store = Add<UIStoreScreen>("UIStoreScreen");
		store.buttonPlay = Control("buttonPlay", 420, 40);
		store.buttonBuy = Control("buttonBuy", 240, 80);
		store.buttonItemLeft = Control("buttonItemLeft", 40, 160);
		store.buttonItemRight = Control("buttonItemRight", 440, 160);
		store.item1Apache = Add<rotateApache>("item1Apache").gameObject;
		store.item2All = Make("item2All");
		// The four upgrade buttons are children of item2All, so switching item2All off hides them
		// all at once.
		store.buttonBuySpeed = Control("buttonBuySpeed", 300, 260, parent: store.item2All);
		store.buttonBuyHp = Control("buttonBuyHp", 300, 210, parent: store.item2All);
		store.buttonBuyLaser = Control("buttonBuyLaser", 300, 160, parent: store.item2All);
		store.buttonBuyBullet = Control("buttonBuyBullet", 300, 110, parent: store.item2All);
		store.item2All.SetActiveRecursively(false);
		Fill(store);
		Text("totalCoins").AddComponent<totalCoinsDisplay>();
	}

	static void Game() {
		Camera();
		var beHit = Prefab<fadeOut>("beHit").gameObject;
		beHit.AddComponent<Animation>();
		var beDestroy = Prefab<fadeOut>("beDestroy").gameObject;
		beDestroy.AddComponent<Animation>();
		var shot = Prefab<bullet>("bullet");
		shot.gameObject.AddComponent<Collider>();
		shot.beHit = beHit;
		shot.beDestroy = beDestroy;
		var enemyShot = Prefab<enemyBullet>("enemyBullet");
		enemyShot.gameObject.AddComponent<Collider>();
		enemyShot.beHit = beHit;
		enemyShot.beDestroy = beDestroy;

		// The player's body and its turret, tankUp, are separate root objects. The turret sits
		// half a unit higher, at the height 5.5 where the tests place targets.
		var player = Make("playerTankDown", null, new Vector3(0, 5, 0), "playerTankDown");
		player.AddComponent<Collider>().size = new Vector3(2, 2, 2);
		var tank = player.AddComponent<playerTank>();
		tank.bullet = shot.gameObject;
		tank.tankUp = Make("tankUp", null, new Vector3(0, 5.5f, 0));
		// The two screen halves lie at depth 15, behind the buttons at depth 10, so a touch on a
		// button that overlaps a half hits the button first.
		tank.leftScreen = Control("leftScreen", 120, 160, 240, 320, 15);
		tank.rightScreen = Control("rightScreen", 360, 160, 240, 320, 15);
		tank.buttonClimb = Control("buttonClimb", 40, 280);
		tank.buttonDescend = Control("buttonDescend", 40, 220);
		tank.buttonRush = Control("buttonRush", 40, 40);
		tank.buttonLaser = Control("buttonLaser", 440, 40);
		tank.firePovit = Animated("firePovit", tank.tankUp);
		tank.firePovit2 = Animated("firePovit2", tank.tankUp);
		tank.laserCenter1 = Make("laserCenter1", tank.tankUp).transform;
		tank.laserCenter2 = Make("laserCenter2", tank.tankUp).transform;
		tank.laserLine1 = Make("laserLine1", tank.laserCenter1.gameObject);
		tank.laserLine2 = Make("laserLine2", tank.laserCenter2.gameObject);
		tank.apacheModel = Make("apacheModel", player);
		tank.nativeApacheModel = Make("nativeApacheModel", tank.apacheModel);
		tank.nativeHelicopterModel = Make("nativeHelicopterModel", tank.apacheModel);
		tank.line1 = Make("line1", tank.apacheModel);
		tank.line2 = Make("line2", tank.apacheModel);
		// Both laser beams and both lines start hidden.
		tank.laserLine1.active = tank.laserLine2.active = tank.line1.active = tank.line2.active = false;
		tank.laserDisplay = Text("laserDisplay");
		tank.laserDisplay.AddComponent<laserDisplayScript>();
		// Filled only after every real reference above has been set.
		Fill(tank);
		// The gun's aim point sits 30 units along the turret's local z.
		Add<fireRotation>("gun", tank.tankUp).fireTarget = Make("fireTarget", tank.tankUp, new Vector3(0, 0, 30));
		Add<shadowMove>("shadow").apache = player.transform;

		// There is one enemy per place, and allEnemy takes the same count, so the enemies-left
		// text starts from 3.
		var places = new[] { new Vector3(20, 5, 25), new Vector3(-25, 8, 30), new Vector3(10, 3, -35) };
		for (int i = 1; i <= places.Length; i++) {
			// Each hull is a child of its own group, and its turret is made a sibling under that
			// group rather than a child of the hull.
			var hull = Make("enemyTank" + i, Make("enemyGroup" + i), places[i - 1], "enemy");
			hull.AddComponent<Collider>().size = new Vector3(4, 4, 4);
			var enemy = hull.AddComponent<enemyTank>();
			enemy.playerTank = player;
			enemy.bullet = enemyShot.gameObject;
			enemy.enemyTankUp = Make("enemyTankUp" + i, hull.transform.parent.gameObject);
			enemy.firePovit = Animated("enemyFirePovit", enemy.enemyTankUp);
			enemy.firePovit2 = Animated("enemyFirePovit2", enemy.enemyTankUp);
			Fill(enemy);
		}
		var car = Make("car", null, new Vector3(-15, 5, 15), "car");
		car.AddComponent<Collider>().size = new Vector3(3, 3, 3);
		Make("carBody", car);

		var ui = Add<UI>("UI");
		ui.allEnemy = places.Length;
		Text("hpDisplay").AddComponent<hpDisplayScript>().Tank = player;
		Text("scoreDisplay", "", null, "scoreDisplay").AddComponent<scoreDisplayScript>();
		Text("enemyLeftDisplay").AddComponent<enemyLeftDisplayScript>().UI = ui;
		// The +10 hp text hangs on the turret with its font disabled, so show leaves it out until
		// something enables it.
		var plus = Text("hpPlus", "+10 hp", tank.tankUp);
		plus.GetComponent<exSpriteFont>().enabled = false;
		plus.AddComponent<hpPlus>();
	}
}
