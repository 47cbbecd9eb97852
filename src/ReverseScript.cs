/// <summary>
/// The brake pedal: CarControlScript adds brakeS x deltaTime x GetMotor(), so it gives -1 while
/// touched.
/// </summary>
public class ReverseScript : GasScript {

	public override float GetMotor () {
		return -base.GetMotor ();
	}
}
