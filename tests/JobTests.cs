using UnityEngine;
using BlendModes;
using Xunit;

public class JobTests {
	[Fact]
	public void RotatorTurnsSpeedDegreesASecondAboutItsAxis () {
		GameObject cube = new GameObject("Cube");
		DemoRotator rotator = cube.AddComponent<DemoRotator>();
		rotator.Axis = new Vector3(0, 2, 0);
		rotator.Speed = 90;
		for (int i = 0; i < 10; i++) {
			Engine.Frame(.1f);
		}
		Assert.Equal(new Vector3(0, 90, 0).ToString(), cube.transform.eulerAngles.ToString());
	}
}
