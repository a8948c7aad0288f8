// The start: does the engine's part for the game's scripts. It builds in code the objects that a
// scene holds, runs them with the engine stand-in's loop, loads the scene that a script asks for
// and passes on the player's input, one line at a time from standard input.
using System;
using System.Globalization;
using System.Linq;
using RootMotion.FinalIK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
	public static string loaded;

	static void Main(string[] args)
	{
		Load(args.Length > 0 ? args[0] : "0");
		Console.WriteLine(Screen());
		string line;
		while (!Application.quitAsked && (line = Console.ReadLine()) != null)
		{
			var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length > 1 && w[0] == "wait")
				Wait(float.Parse(w[1], CultureInfo.InvariantCulture));
			else if (w.Length > 2 && w[0] == "press")
				Press(w[1], w[2], w.Length > 3 ? w[3] : null);
			else if (w.Length > 1 && w[0] == "key")
				Key(Enum.Parse<KeyCode>(w[1]));
			else if (w.Length > 0 && w[0] == "click")
				Click();
			else
				continue;
			Console.WriteLine(Screen());
		}
	}

	/// <summary>Clears the objects and builds scene 0, a level from 1 to 25, or "rig".</summary>
	public static void Load(string scene)
	{
		Engine.Clear();
		loaded = scene;
		if (scene == "rig")
			Rig();
		else if (scene != "0")
			Level(int.Parse(scene));
		else
		{
			var start = Add<LoadLevel>("LoadLevel");
			start.zhonggao = Add<Image>("zhonggao", start.gameObject);
			start.btn = Add<Image>("btn", start.gameObject, false);
		}
		Engine.Run(Engine.frame);
	}

	/// <summary>Runs the scene; a scene that a script asks for is loaded at the end of that frame.</summary>
	public static void Wait(float seconds)
	{
		for (int n = (int)Math.Round(seconds / Engine.frame); n > 0 && !Application.quitAsked; n--)
		{
			Engine.Run(Engine.frame);
			if (SceneManager.asked is int next)
			{
				SceneManager.asked = null;
				Load(next.ToString());
			}
		}
	}

	/// <summary>A tap on a button wired to the method, or a message from the Android side.</summary>
	public static void Press(string obj, string method, string value = null)
	{
		var target = GameObject.Find(obj);
		if (target == null)
			Console.WriteLine("no " + obj + " on the screen");
		target?.SendMessage(method, value);
		Wait(Engine.frame);
	}

	public static void Key(KeyCode key)
	{
		Input.Press(key);
		Wait(Engine.frame);
	}

	public static void Click()
	{
		Input.Click(0);
		Wait(Engine.frame);
	}

	/// <summary>The scene, the heights, the open panels and the visible texts.</summary>
	public static string Screen()
	{
		string s = "scene " + loaded;
		if (GameObject.Find("panpazheani") is GameObject climber)
			s += string.Format(CultureInfo.InvariantCulture, " | climber {0:0.00} water {1:0.00}", climber.transform.position.y, GameObject.Find("water").transform.position.y);
		s += " | open: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Image>().Where(i => i.enabled).Select(i => i.gameObject.name));
		return s + " | texts: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled && t.text != "").Select(t => t.gameObject.name + " \"" + t.text + "\""));
	}

	/// <summary>An object at x, y from its parent; one with no parent stands on the wall's plane, z 1.111, where the climber hangs.</summary>
	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
	{
		var g = new GameObject(name);
		g.transform.SetParent(parent?.transform);
		g.transform.localPosition = new Vector3(x, y, parent == null ? 1.111f : 0);
		g.SetActive(active);
		return g;
	}

	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
	{
		return Obj(name, parent, active: active).AddComponent<T>();
	}

	static void Level(int id)
	{
		Add<Camera>("Main Camera").gameObject.tag = "MainCamera";
		var effects = Add<AudioSource>("AudioEffect");
		Add<IAP>("IAP");
		Add<Text>("ts");
		Add<Text>("ad");
		var water = Obj("water", null, 0, -3);
		Obj("gold", null, 0.08f, 0.5f).AddComponent<GoldMode>();

		// The climber hangs from his right hand; his free left hand reaches the first pole.
		var body = Obj("panpazheani", null, 0.08f, 0);
		var pc = body.AddComponent<PlayerCtrl>();
		pc.ani = body.AddComponent<Animator>();
		pc.ik = body.AddComponent<FullBodyBipedIK>();
		pc.ik.solver.rightHandEffector.positionWeight = 1;
		var items = body.AddComponent<ItemOnPlayers>();
		items.hat = Enumerable.Range(1, 37).Select(i => Obj("hat" + i, body, active: false)).ToArray();
		items.back = Enumerable.Range(1, 26).Select(i => Obj("back" + i, body, active: false)).ToArray();
		pc.leftTargetInHand = HandBall("leftHand", -0.3f);
		pc.rightTargetInHand = HandBall("rightHand", 0.3f);
		Transform HandBall(string name, float x)
		{
			var ball = Obj(name, body, x, 1.6f);
			ball.AddComponent<MeshRenderer>();
			var c = ball.AddComponent<CapsuleCollider>();
			c.radius = 0.1f;
			c.enabled = false;
			ball.AddComponent<HandInBall>().player = pc;
			return ball.transform;
		}
		var left = Target("leftTarget", -0.22f, 1.6f);
		var right = Target("rightTarget", 0.38f, 0.837f);
		HandFixBall Target(string name, float x, float y)
		{
			var t = Obj(name, null, x, y);
			t.AddComponent<MeshRenderer>();
			var h = t.AddComponent<HandFixBall>();
			h.huoJianEffect = Obj(name + "Fire", t, active: false);
			return h;
		}
		left.otherHand = right.gameObject;
		right.otherHand = left.gameObject;
		pc.leftTarget = left.transform;
		pc.rightTarget = right.transform;
		pc.leftEffect = Obj("leftEffect", body, active: false);
		pc.rightEffect = Obj("rightEffect", body);
		pc.guDingHand = PlayerCtrl.GuDingHand.RIGHT;
		pc.fallSpeed = 2;
		pc.hit = new AudioClip();
		pc.miss = new AudioClip();

		// Poles up the wall, each in the free hand's reach once the one before is held.
		Pole(WoodPile.WoodType.STATIC, -0.22f, 1.6f);
		Pole(WoodPile.WoodType.DYNAMiC, 0.38f, 2.363f);
		var round = Pole(WoodPile.WoodType.ANIMATOR, -0.22f, 3.226f);
		round.selfAniType = WoodPile.AniType.ROUND;
		round.roundSpeed = 30;
		Pole(WoodPile.WoodType.PENSHE, -0.3f, 3.95f);
		Pole(WoodPile.WoodType.FEITING, 0, 0, Obj("FeiTing", null, 0.38f, 9.5f));
		WoodPile Pole(WoodPile.WoodType type, float x, float y, GameObject parent = null)
		{
			var pile = Obj(type + "Pole", parent, x, y).AddComponent<WoodPile>();
			pile.selfType = type;
			var wood = Obj("wood", pile.gameObject);
			wood.tag = "wood";
			wood.AddComponent<CapsuleCollider>().radius = 0.3f;
			pile.aniFixPosition = Obj("aniFixPosition", pile.gameObject).transform;
			return pile;
		}

		var canvas = Obj("uicanvas");
		var gm = Add<GameManager>("GameManager");
		gm.levelID = id;
		gm.water = water;
		gm.player = body;
		gm.waterSpeed = 0.2f;
		gm.maxDis = 10;
		gm.disBar = Obj("disBar", canvas, active: false);
		gm.disImg = Add<Image>("disImg", gm.disBar);
		gm.disPoint = Add<Image>("disPoint", gm.disBar);
		gm.tapTxt = Add<Text>("tapTxt", canvas);
		gm.tapTxt.text = "TAP TO START";
		gm.goldTxt = Add<Text>("goldTxt", canvas);
		gm.winImg = Add<Image>("winImg", canvas, false);
		gm.winGoldTxt = Add<Text>("winGoldTxt", gm.winImg.gameObject);
		gm.winDisTxt = Add<Text>("winDisTxt", gm.winImg.gameObject);
		gm.win = new AudioClip();
		gm.lost = new AudioClip();
		gm.jiXu = Add<Image>("jiXu", canvas, false).gameObject;
		gm.reStart = Add<Image>("reStart", canvas, false).gameObject;

		var ui = canvas.AddComponent<UIManager>();
		ui.timeBar = Add<Image>("timeBar", gm.jiXu);
		ui.wanChengBaiFenBi = Add<Text>("wanChengBaiFenBi", gm.jiXu);
		ui.zuiJiaJuLi = Add<Text>("zuiJiaJuLi", gm.jiXu);
		ui.reStartMenu = gm.reStart;
		ui.buyFailed = Add<Image>("buyFailed", canvas, false);
		ui.currentJuLi = Add<Text>("currentJuLi", canvas, false);
		ui.shopBtn = Obj("shopBtn", canvas);
		ui.shopBtn.AddComponent<Image>();
		ui.audioOn = Add<Image>("audioOn", canvas);
		ui.audioOff = Add<Image>("audioOff", canvas);
		ui.audio1 = Add<AudioSource>("Music");
		ui.audio2 = effects;

		// The shop: a slot for each hat and back item, the first of each being "none".
		var shop = canvas.AddComponent<ItemCtrl>();
		shop.panPaZhe = body;
		shop.goldTxt = gm.goldTxt;
		shop.currentLevel = Add<Text>("currentLevel", canvas);
		shop.nextLevel = Add<Text>("nextLevel", canvas);
		shop.flashImg = Add<Image>("flashImg", canvas);
		shop.hContent = (RectTransform)Obj("hContent", canvas).transform;
		shop.bContent = (RectTransform)Obj("bContent", canvas).transform;
		shop.allHat = Slots("hat", 38, shop.hContent.gameObject);
		shop.allBack = Slots("back", 27, shop.bContent.gameObject);
		GameObject[] Slots(string kind, int count, GameObject content)
		{
			return Enumerable.Range(0, count).Select(i => Add<RawImage>("icon", Obj(kind + "Slot" + i, content)).transform.parent.gameObject).ToArray();
		}
	}

	/// <summary>The physics test rig, and a pair of hands that push each other up.</summary>
	static void Rig()
	{
		var rig = Add<PhysicalCtrlTest>("rig");
		rig.leftHand = Body("leftHand", -0.4f, 2);
		rig.rightHand = Body("rightHand", 0.4f, 2);
		rig.body = Body("body", 0.4f, 1);
		rig.bodyBox = Obj("bodyBox");
		rig.leftLegBox = Obj("leftLegBox", rig.bodyBox);
		rig.RightLegBox = Obj("rightLegBox", rig.bodyBox);
		rig.upForce = 20;
		rig.fixHand = PlayerCtrl.GuDingHand.LEFT;
		rig.leftHand.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition;
		rig.rightHand.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
		var a = Body("fixedHand", 2, 2).AddComponent<PhysicalHand>();
		var b = Body("freeHand", 2.4f, 2).AddComponent<PhysicalHand>();
		a.isFixHand = true;
		a.GetComponent<Rigidbody>().isKinematic = true;
		a.anotherHand = b.gameObject;
		b.anotherHand = a.gameObject;
		a.force = b.force = 20;
		GameObject Body(string name, float x, float y)
		{
			var g = Obj(name, null, x, y);
			g.AddComponent<Rigidbody>();
			return g;
		}
	}
}
