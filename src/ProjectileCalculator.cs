/*
 * Estimates the launch speed needed for an object to reach a target point at a given launch angle,
 * using projectile motion under Physics.gravity.
 */
using UnityEngine;

public class ProjectileCalculator : MonoBehaviour {
   

	public static float InitialVelocity(Vector3 targetPoint ,Transform objectToMove , float angle)
	{
        float z = targetPoint.x;
            Vector3 v3 = objectToMove.localPosition;

		// Turns the object toward the target horizontally, keeping its own height, and measures
		// the target's elevation as localAngle before tilting it up by angle.
		objectToMove.LookAt(new Vector3(z, v3.y, targetPoint.z));
		Vector3 directionToLook = (targetPoint - objectToMove.localPosition).normalized;
		float localAngle = Vector3.Angle (directionToLook, objectToMove.forward);
		// This rotation stays on objectToMove after the call returns.
		objectToMove.Rotate(-angle,0f,0f);
		float totalAngle = 2*angle ;
		float horizontalDistance = Vector3.Distance (targetPoint, objectToMove.localPosition);

        // The squared cosine of the elevation is used in both branches.
        float testAngle = Mathf.Cos(localAngle * Mathf.Deg2Rad) * Mathf.Cos(localAngle * Mathf.Deg2Rad);

        float cosUp = totalAngle - localAngle;
        float sinB;
        float sinUp1;
        float finalVelocity;

        // Solves v² = d·|g|·cos²(e) / (sin(2a − e) − sin e) when the target is higher. Otherwise
        // it uses sin(2a + e) + sin e, where a is angle and e is the elevation.
        if (targetPoint.y > objectToMove.localPosition.y)
        {
            sinUp1 = Mathf.Sin(cosUp * Mathf.Deg2Rad);
            sinB = Mathf.Sin(localAngle * Mathf.Deg2Rad);
            float finalVelocity2 = ( horizontalDistance 
                * Mathf.Abs(Physics.gravity.y) * testAngle );
            float distRelated = (float)(sinUp1 - sinB);

            // Mathf.Abs keeps the root real when the ratio is negative; a zero denominator gives
            // infinity.
            finalVelocity = Mathf.Sqrt(Mathf.Abs(finalVelocity2 / distRelated));

            return finalVelocity;
        }
        else
        {
            float cos = totalAngle + localAngle;

            float sinUp = Mathf.Sin(cos * Mathf.Deg2Rad);
            float sinDown = Mathf.Sin(localAngle * Mathf.Deg2Rad);
            float finalVelocity1 = (float)((horizontalDistance 
                * Mathf.Abs(Physics.gravity.y)) * testAngle);
            float sinpolus = (float)(sinUp + sinDown);
            finalVelocity = Mathf.Sqrt(Mathf.Abs(finalVelocity1 / sinpolus));

            return finalVelocity;
        }
	}

	/// <summary>
	/// Forwards to InitialVelocity, including its rotation of objectToMove.
	/// </summary>
	public static float GetSpeed (Vector3 targetPoint ,Transform objectToMove , float angle)
	{
		float speed = InitialVelocity(targetPoint,objectToMove,angle);
		return speed;
	}
}
