// The gameplay jobs J17-J31: each mission driven through the host's commands (taps, keys, axes, waits, contacts),
// asserting what the player sees or what is saved.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
	public class GameplayTests : GameTest
	{
		static Transform Car { get { return HeroCarProperty.instance.transform; } }

		[Fact]
		public void J17_MissionLoadsMapCarAndIntroThenTapsSkipIt()
		{
			Start("currentUnlockedMission", 4);
			Run("click MainMenu/MenuScreenScript.BtnPlayGame", "click areaBoardHolder/1/AreaSelectionScreen.BtnSelectMission 1/Scroll View/Content/5", "wait 1");
			Assert.True(Active("AllWayPoints") && Active("MapProperty") && Active("Checkpoint"));
			Assert.Equal(new Vector3(0, 0, -30), Car.position);
			Assert.Equal(GameState.Ready, Game.gameState);
			Assert.False(Active("Canvas/Loading") || Active("HUD/Rivet"));
			Assert.True(Active("Dialogue/characterLana"));
			Assert.StartsWith(Text("Dialogue/Dialogue Text"), GameVariables.levelStartDialogue[4]);
			Assert.NotEqual(GameVariables.levelStartDialogue[4], Text("Dialogue/Dialogue Text"));
			Run("tap");
			Assert.Equal(GameVariables.levelStartDialogue[4], Text("Dialogue/Dialogue Text"));
			Run("tap", "wait 1");
			Assert.Equal(GameState.Running, Game.gameState);
			Assert.True(Find("CameraRig").GetComponent<CameraControl>().enabled && Active("HUD/Rivet") && Active("HUD/Arrow"));
			Assert.Equal("59", Text("Rivet/Timer Stub/timerText"));
		}

		[Fact]
		public void J17_IntroOrbitEndsByItselfAndStartsTheMission()
		{
			Start("currentUnlockedMission", 4);
			Run("click MainMenu/MenuScreenScript.BtnPlayGame", "click areaBoardHolder/1/AreaSelectionScreen.BtnSelectMission 1/Scroll View/Content/5", "wait 5");
			Assert.Equal(GameState.Ready, Game.gameState);
			Run("wait 7");
			Assert.Equal(GameState.Running, Game.gameState);
			Assert.True(Find("CameraRig").GetComponent<CameraControl>().enabled);
		}

		[Fact]
		public void J18_DrivingMovesTheCarAndTheHudFollows()
		{
			Play(0, 4);
			Run("hold Vertical 1", "wait 3");
			Assert.True(Car.position.z > -10, "car at " + Car.position);
			Assert.NotEqual("0", Text("HUD/speedLabel"));
			Vector2 blip = Find("Blips/DestinationBlip").GetComponent<RectTransform>().localPosition;
			Assert.True(blip.magnitude > 0 && blip.magnitude <= 64.01f, "blip at " + blip);
			Run("hold Horizontal 1", "wait 1");
			Assert.InRange(Car.eulerAngles.y, 5f, 180f);
			Run("hold Vertical -1", "hold Horizontal 0", "wait 4");
			Assert.Equal("0", Text("HUD/speedLabel"));
		}

		[Fact]
		public void J19_CheckpointsOnePointProgressiveAndPointsThenPursuit()
		{
			Play(0, 4);
			Run("trigger GateTrigger Checkpoint");
			Assert.Equal(GameState.GameOver, Game.gameState);

			Play(0, 3);
			Transform ck = Find("Checkpoint").transform;
			Assert.Equal(Find("CheckPoints/Point1").transform.position, ck.position);
			Run("trigger GateTrigger Checkpoint", "leave GateTrigger Checkpoint");
			Assert.Equal(Find("CheckPoints/Point2").transform.position, ck.position);
			Assert.True(Find("PoliceCar1").GetComponent<PoliceCarController>().playOnStart);
			Run("trigger GateTrigger Checkpoint", "leave GateTrigger Checkpoint", "trigger GateTrigger Checkpoint");
			Assert.Equal(GameState.GameOver, Game.gameState);

			Play(0, 5);
			Run("trigger GateTrigger Checkpoint", "leave GateTrigger Checkpoint", "trigger GateTrigger Checkpoint", "leave GateTrigger Checkpoint");
			Assert.Equal(Find("CheckPoints/Point3").transform.position, Find("Checkpoint").transform.position);
			Run("trigger GateTrigger Checkpoint");
			Assert.False(Active("Checkpoint"));
			Assert.Equal(Find("PursuitCar").transform, DestinationPointer.instance.target);
			Assert.Equal(GameState.Running, Game.gameState);
		}
	}
}
