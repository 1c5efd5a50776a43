/*
 * Tests smaller parts on their own: the SerialFiller examples, PrefabPool with SimpleJSON,
 * single-purpose components, sounds and click scaling, the sky scene's day cycle and
 * SkinnedMeshCombiner. Most tests build bare objects or add components through Program.Run. They
 * step a few frames, then check transforms, colours or log lines.
 */
using System.Collections.Generic;
using com.draritec.lib;
using SimpleJSON;
using Tellafen.FarlandSkies.LowPoly;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class PartsTests : TestBase
{
	[Fact]
	public void L1_EachSerialFillerExampleRunsWhenAddedAndJMakesFromTheFillsBytes()
	{
		foreach (string example in new[] { "a_BasicUsage", "b_DataIds", "c_DataFills", "d_SerializingDataFills", "e_SearchingDataFills",
			"f_MultipleDataFills", "g_SerializationTypes NetworkIdentity", "h_MessageBaseSubclasses", "i_BinaryFormatterReady", "j_AdvancedBreakingMaking" })
		{
			// Each example starts with an empty DataFill and filling off, so the count and values
			// checked after the loop come from the last example alone.
			SerialFiller.DataFill = new List<SerialFillerData>();
			SerialFiller.IsFilling = false;
			Program.Run("add " + example);
			Assert.True(Engine.ErrorCount == 0, example + " failed:\n" + Log);
		}
		Assert.Equal(15, SerialFiller.DataFill.Count);
		Assert.Equal(Color.yellow, SerialFiller.DataFill[0].Value);
		Assert.Equal(Matrix4x4.zero, SerialFiller.DataFill[14].Value);
		Assert.Contains("Player Team", Log);
	}

	[Fact]
	public void L2_PrefabPoolMakesCopiesOfAResourceAndJsonParses()
	{
		// Each Create call returns a separate copy of the resource.
		GameObject a = PrefabPool.Create("NPC/pug", null), b = PrefabPool.Create("NPC/pug", null);
		Assert.True(a && b && a != b);
		JSONNode n = JSON.Parse("{\"dogs\":[\"pug\",\"rex\"],\"runs\":3}");
		Assert.Equal(new[] { "rex", "3" }, new[] { n["dogs"][1].Value, n["runs"].Value });
		// Count is the number of top-level keys, here dogs and runs.
		Assert.Equal(2, n.Count);
	}

	[Fact]
	public void L3_SmallComponentsDoTheirWorkOnTheirObjects()
	{
		Camera cam = new GameObject("cam").AddComponent<Camera>();
		cam.transform.rotation = Quaternion.Euler(0f, 30f, 0f);
		CameraFacingBillboard board = new GameObject("board").AddComponent<CameraFacingBillboard>();
		board.m_Camera = cam;
		GameObject platform = new GameObject("platform");
		platform.transform.position = new Vector3(189.8f, 0f, 0f);
		platform.AddComponent<movingPlaform>();
		Engine.Frame();
		// The billboard takes the camera's 30-degree yaw. The platform starts at x = 189.8, is
		// sent to -120 on the first frame and moves +0.25 on the next.
		Assert.Equal(30f, board.transform.eulerAngles.y, 2);
		Assert.Equal(-120f, platform.transform.position.x);
		Engine.Frame();
		Assert.Equal(-119.75f, platform.transform.position.x, 3);

		Program.Run("add delayStart");
		Image image = Find<delayStart>().image;
		// The image is switched off by hand, so seeing it enabled 0.3 s later shows that
		// delayStart did it.
		image.enabled = false;
		Program.Run("add iosOnly");
		Program.Run("add AndroidOnly");
		Program.Run("add DestroyIfLive");
		Program.Run("add SetParticleLayerScript");
		Program.Run("add vrPlayer");
		vrPlayer vr = Find<vrPlayer>();
		vr.transform.position = new Vector3(1f, 2f, 3f);
		vr.head.transform.eulerAngles = new Vector3(0f, 90f, 0f);
		Engine.Run(0.3f);
		Assert.True(image.enabled);
		// iosOnly and DestroyIfLive are no longer active, while AndroidOnly stays.
		Assert.False(Active("iosOnly") || Active("DestroyIfLive"));
		Assert.True(Active("AndroidOnly") && Find<SetParticleLayerScript>().GetComponent<ParticleSystem>() != null);
		// vrPlayer puts its camera 10 above the player and turns the player to the head's
		// 90-degree yaw.
		Assert.Equal(new Vector3(1f, 12f, 3f), vr.vrCam.transform.position);
		Assert.Equal(90f, vr.player.transform.eulerAngles.y, 2);
		GameObject[] pair = { cam.gameObject, board.gameObject };
		Utils.hideGameObjects(pair);
		Assert.False(Active("cam") || Active("board"));
		Utils.showGameObjects(pair);
		Assert.True(Active("cam") && Active("board"));
	}

	[Fact]
	public void L3_SoundsFollowTheSfxSettingAndClicksScaleTheSelectButtons()
	{
		Game();
		SoundManager._instance.playSound("unknown");
		// An unknown sound name falls back to squeak. With soundOn false, neither playSound nor
		// playAudioClip plays anything.
		Assert.Contains("AudioSource plays squeak", Log);
		Pd.soundOn = false;
		SoundManager._instance.playSound("woof1");
		SoundManager._instance.playAudioClip(SoundManager._instance.woof2);
		Assert.DoesNotContain("plays woof", Log);
		Click("CharactersBtn");
		Engine.Run(0.5f);
		Program.Run("add Click CharacterSelectButton");
		// PugBtn and a fresh Click plus CharacterSelectButton object behave alike. Pointer down
		// gives scale 1 and pointer up gives 1.6 while highlighted; after reset, pointer up gives
		// 1.
		foreach (GameObject btn in new[] { Go("PugBtn"), Go("Click") })
		{
			btn.SendMessage("highlight");
			btn.GetComponent<Click>().OnPointerDown(null);
			Assert.Equal(1f, btn.transform.localScale.x);
			btn.GetComponent<Click>().OnPointerUp(null);
			Assert.Equal(1.6f, btn.transform.localScale.x);
			btn.SendMessage("reset");
			btn.GetComponent<Click>().OnPointerUp(null);
			Assert.Equal(1f, btn.transform.localScale.x);
		}
	}

	[Fact]
	public void L4_TheSkySceneAdvancesTheTimeOfDayPausesAndRotatesTheClouds()
	{
		Engine.LoadScene("sky");
		SkyboxDayNightCycle cycle = Find<SkyboxDayNightCycle>();
		SkyboxController clouds = Find<SkyboxController>();
		// One second moves the time from 23.5 to 0.5, wrapping past 24. While paused, the time
		// holds.
		Find<SceneManager>().TimeOfDay = 23.5f;
		Engine.Run(1f);
		Assert.Equal(0.5f, cycle.TimeOfDay, 2);
		Click("PauseBtn");
		Engine.Run(0.5f);
		Assert.Equal(0.5f, cycle.TimeOfDay, 2);
		// The first click ties cloud rotation to Time.time. The second click unties it, so 0.5 s
		// later the two differ.
		Click("CloudsRotationBtn");
		Assert.Equal(Time.time, clouds.CloudsRotation, 3);
		Click("CloudsRotationBtn");
		Engine.Run(0.5f);
		Assert.NotEqual(Time.time, clouds.CloudsRotation, 3);
	}

	[Fact]
	public void SkinnedMeshCombinerMapsEachRenderersUvsIntoItsOwnAtlasRectAndBindsThePartsWhereTheyStand()
	{
		GameObject root = new GameObject("root");
		root.transform.position = new Vector3(10f, 0f, 0f);
		for (int r = 0; r < 3; r++)
		{
			SkinnedMeshRenderer part = Scenes.obj("part" + r, root, typeof(SkinnedMeshRenderer)).GetComponent<SkinnedMeshRenderer>();
			// Each part has three vertices with u and v at 0, 0.5 and 1, two bones, and bone index
			// 1 on its first vertex. Only the first two parts get a 64 x 64 texture.
			part.sharedMesh = new Mesh { vertices = new Vector3[3], uv = new[] { new Vector2(0f, 0f), new Vector2(0.5f, 0.5f), new Vector2(1f, 1f) },
				boneWeights = new[] { new BoneWeight { boneIndex0 = 1 }, new BoneWeight(), new BoneWeight() } };
			part.bones = new[] { Scenes.obj("bone", root).transform, Scenes.obj("bone", root).transform };
			part.material = new Material((Shader)null) { mainTexture = r < 2 ? new Texture2D(64, 64) : null };
		}
		root.AddComponent<SkinnedMeshCombiner>();
		Engine.Frame();
		SkinnedMeshRenderer joined = root.GetComponent<SkinnedMeshRenderer>();
		// Scaling u by 132 reveals a 132-wide atlas: part0 covers 0 to 64, part1 covers 64 to 128,
		// and the textureless part2 covers 128 to 132. Its v tops out at 0.0625, which is 4 of 64
		// rows.
		Assert.Equal(new[] { 0f, 32f, 64f, 64f, 96f, 128f, 128f, 130f, 132f }, System.Array.ConvertAll(joined.sharedMesh.uv, v => (float)System.Math.Round(v.x * 132f)));
		Assert.Equal(new[] { 0f, 0.5f, 1f, 0f, 0.5f, 1f, 0f, 0.03125f, 0.0625f }, System.Array.ConvertAll(joined.sharedMesh.uv, v => v.y));
		// Bone indices shift by two per part, giving six bones in all.
		Assert.Equal(new[] { 1, 0, 0, 3, 2, 2, 5, 4, 4 }, System.Array.ConvertAll(joined.sharedMesh.boneWeights, w => w.boneIndex0));
		Assert.Equal(6, joined.bones.Length);
		// Bone 1's bindpose maps vertex 0 back to the root's world position, so the joined mesh
		// stays where the parts stood.
		Assert.Equal(root.transform.position, (joined.bones[1].localToWorldMatrix * joined.sharedMesh.bindposes[1]).MultiplyPoint3x4(joined.sharedMesh.vertices[0]));
		Assert.False(Active("part0") || Active("part1"));
	}
}
