/*
 * Checks how models, spinning parts, explosions, clouds, faders and camera sorting behave, by
 * running the game for set times and reading back rotations, positions and sprite colours.
 */
using UnityEngine;
using Xunit;

public class EffectTests : GameTest
{
	[Fact]
	public void ModelsTurnToThePlayersSide()
	{
		Level();
		var model = Player.transform.GetChild(2);
		// At the start the player's model is turned over: its up axis points along -y.
		Assert.Equal(-1f, (model.localRotation * Vector3.up).y, 0.01f);
		var heli = Enemy("EnemyHelicopter", 200, 100).transform.GetChild(0);
		var heliRight = Enemy("EnemyHelicopter", 100, 100).transform.GetChild(0);
		Player.GetComponent<Player>().speed = 0;
		// The stick is pushed right and slightly down while the plane's own speed is zero.
		UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetAxis("Horizontal", 1);
		UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetAxis("Vertical", -0.1f);
		Run(8);
		Assert.True((model.localRotation * Vector3.up).y > 0.9f);
		// The helicopter spawned at x 200 ends facing -x, while the one at x 100 keeps its model
		// unturned.
		Assert.True((heli.localRotation * Vector3.right).x < -0.9f);
		Assert.Equal(1f, (heliRight.localRotation * Vector3.right).x, 0.01f);
	}

	[Fact]
	public void PartsSpinDriftAndExpire()
	{
		Level();
		var heli = Enemy("EnemyHelicopter", 100, 100);
		var reversed = (GameObject)Object.Instantiate(Resources.Load("EnemyJeep"), new Vector3(0, 2), Quaternion.Euler(0, 180, 0));
		var flash = Spawn("ExplosionA", 0, 50).transform.GetChild(0);
		var cloud = Spawn("Cloud1", 0, 50);
		cloud.SendMessage("SetLimit", 0.5f);
		Run(0.1f);
		// eulerAngles reads back within 0 to 360 degrees, so these expect exactly 100 and 200
		// after 0.1 s with no wrap.
		Assert.Equal(100f, heli.transform.GetChild(1).localRotation.eulerAngles.y, 1f);
		Assert.Equal(200f, heli.transform.GetChild(2).localRotation.eulerAngles.z, 1f);
		Assert.Equal(-0.058f, (Player.transform.GetChild(2).GetChild(0).localRotation * Vector3.up).y, 0.01f);
		Run(2 * Host.Frame);
		// The jeep built turned 180 degrees about y expects motor speed -300 two frames in.
		Assert.Equal(-300f, reversed.transform.GetChild(0).GetComponent<HingeJoint2D>().motor.motorSpeed);
		Assert.Null(flash.parent);
		Assert.False(flash);
		Assert.InRange(cloud.GetComponent<SpriteRenderer>().color.a, 0.5f, 0.9f);
		Assert.InRange(cloud.transform.localScale.x, 2, 3.9f);
		Run(10);
		Assert.InRange(cloud.transform.position.x, -2.5f, 2.5f);
		Assert.Empty(Named("ExplosionA"));
	}

	[Fact]
	public void FadersEaseTheirSpriteAndTheCameraTakesItsSortMode()
	{
		var fader = new GameObject("Fader");
		var sprite = fader.AddComponent<SpriteRenderer>();
		fader.AddComponent<Fader>().speed = 2;
		Run(0.25f);
		// Speed 2 over 0.25 s gives 2 × 0.25 = 0.5 alpha.
		Assert.Equal(0.5f, sprite.color.a, 0.05f);
		fader.SendMessage("Fade", true);
		Run(1);
		Assert.Equal(1f, sprite.color.a);
		var camera = new GameObject("Camera");
		camera.AddComponent<Camera>();
		// The sort mode is set while the camera object is inactive, so the assertion shows it
		// reaches the Camera once the object is activated.
		camera.SetActive(false);
		camera.AddComponent<CameraSorting>().transparencySortMode = TransparencySortMode.Orthographic;
		camera.SetActive(true);
		Assert.Equal(TransparencySortMode.Orthographic, camera.GetComponent<Camera>().transparencySortMode);
	}
}
