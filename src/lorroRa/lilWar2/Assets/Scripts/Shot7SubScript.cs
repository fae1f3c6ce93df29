using UnityEngine;

//tornado, turning the other way
public class Shot7SubScript : Shot7Script {

	private static int degree;
	
	protected override int nextDegree () {
		Shot7SubScript.degree -= 10;
		return Shot7SubScript.degree + 10;
	}
}
