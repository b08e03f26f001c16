/*
 * A corner trigger where the character switches between moving along X and moving along Z. On
 * entry it switches to whichever axis is currently zero, sends matching camera offsets to
 * ControlCamara and cuts the velocity on the axis being left to a third. While the character stays
 * inside, velocity checks can switch it back, and leaving the trigger clears the remembered axis.
 */
using UnityEngine;

public class CambioEjeXZ : MonoBehaviour 
{
	public float avanceX = 1.0f;
	public Vector3 offsetPosicionTargetRotacionAvanceX = new Vector3(1.6f, 0.1f, 0.0f);
	public Vector3 offsetObjetivoAvanceX = new Vector3(-4.5f, 6.5f, -18f);

	public float avanceZ = -1.0f;
	public Vector3 offsetPosicionTargetRotacionAvanceZ = new Vector3(0.0f, 0.1f, 1.6f);
	public Vector3 offsetObjetivoAvanceZ = new Vector3(-18f, 6.5f, -4.5f);

	private ControlCamara controlCamara;
	private ControlPersonaje controlPersonaje;

	/// <summary>
	/// Axis values set by the last switch in this trigger; both are zero when no switch has
	/// happened since the character last left.
	/// </summary>
	private float ultimoAvanceX;
	private float ultimoAvanceZ;

	void Start ()
	{	
		controlCamara = GameObject.Find("/PackCamara").GetComponent<ControlCamara>();
		if (controlCamara == null)
		{
			Debug.LogError("*** error *** No se encuentra el componente 'ControlCamara'");
		}

		controlPersonaje = GameObject.Find("/Personaje").GetComponent<ControlPersonaje>();
		if (controlPersonaje == null)
		{
			Debug.LogError("*** error *** No se encuentra el componente 'ControlPersonaje'");
		}		
	}

	private void IrPorEjeX(Collider col)
	{
		controlCamara.nuevoOffsetPosicionTargetRotacion = offsetPosicionTargetRotacionAvanceX;
		controlCamara.nuevoOffsetObjetivo = offsetObjetivoAvanceX;
		controlCamara.aplicarNuevoOffset = true;

		controlPersonaje.avanceX = avanceX;
		controlPersonaje.avanceZ = 0.0f;
		// Dividing the Z velocity by 3 damps motion along the axis being left; for example a z
		// velocity of 6 becomes 2.
		col.GetComponent<Rigidbody>().velocity = new Vector3(col.GetComponent<Rigidbody>().velocity.x, col.GetComponent<Rigidbody>().velocity.y, col.GetComponent<Rigidbody>().velocity.z / 3.0f);

		ultimoAvanceX = controlPersonaje.avanceX;
		ultimoAvanceZ = controlPersonaje.avanceZ;
	}

	private void IrPorEjeZ(Collider col)
	{
		controlCamara.nuevoOffsetPosicionTargetRotacion = offsetPosicionTargetRotacionAvanceZ;
		controlCamara.nuevoOffsetObjetivo = offsetObjetivoAvanceZ;
		controlCamara.aplicarNuevoOffset = true;

		controlPersonaje.avanceX = 0.0f;
		controlPersonaje.avanceZ = avanceZ;
		col.GetComponent<Rigidbody>().velocity = new Vector3(col.GetComponent<Rigidbody>().velocity.x / 3.0f, col.GetComponent<Rigidbody>().velocity.y, col.GetComponent<Rigidbody>().velocity.z);

		ultimoAvanceX = controlPersonaje.avanceX;
		ultimoAvanceZ = controlPersonaje.avanceZ;
	}

	void OnTriggerEnter(Collider col)
	{		
		if (col.name == "Personaje")
		{
			// A zero avanceX means the character was moving along Z, so it goes to X; if both
			// values are nonzero, neither branch runs.
			if (controlPersonaje.avanceX == 0.0f)
			{
				IrPorEjeX(col);
			}
			else if (controlPersonaje.avanceZ == 0.0f)
			{
				IrPorEjeZ(col);
			}
		}
	}

	private void OnTriggerStay(Collider col)
	{
		if (col.name == "Personaje")
		{
			// After a switch to X, the four cases switch back to Z when velocity.x is below -0.001
			// with avanceZ at -1, or above 0.001 with avanceZ at 1, whatever avanceX is; any other
			// avance values never switch back.
			if (ultimoAvanceX != 0.0f)
			{
				if ((avanceX == 1.0f && avanceZ == -1.0f) && col.GetComponent<Rigidbody>().velocity.x < (-0.001f))
				{
					IrPorEjeZ(col);
				}
				if ((avanceX == -1.0f && avanceZ == -1.0f) && col.GetComponent<Rigidbody>().velocity.x < (-0.001f))
				{
					IrPorEjeZ(col);
				}
				if ((avanceX == -1.0f && avanceZ == 1.0f) && col.GetComponent<Rigidbody>().velocity.x > 0.001f)
				{
					IrPorEjeZ(col);
				}
				if ((avanceX == 1.0f && avanceZ == 1.0f) && col.GetComponent<Rigidbody>().velocity.x > 0.001f)
				{
					IrPorEjeZ(col);
				}
			}
			else if (ultimoAvanceZ != 0.0f)
			{
				// In the Z branch the sign test depends on avanceX instead: avanceX 1 switches on
				// velocity.z below -0.001, and avanceX -1 on velocity.z above 0.001.
				if ((avanceX == 1.0f && avanceZ == -1.0f) && col.GetComponent<Rigidbody>().velocity.z < -0.001f)
				{
					IrPorEjeX(col);
				}
				if ((avanceX == -1.0f && avanceZ == -1f) && col.GetComponent<Rigidbody>().velocity.z > 0.001f)
				{
					IrPorEjeX(col);
				}
				if ((avanceX == -1.0f && avanceZ == 1.0f) && col.GetComponent<Rigidbody>().velocity.z > 0.001f)
				{
					IrPorEjeX(col);
				}
				if ((avanceX == 1.0f && avanceZ == 1.0f) && col.GetComponent<Rigidbody>().velocity.z < -0.001f)
				{
					IrPorEjeX(col);
				}
			}
		}
	}

	private void OnTriggerExit(Collider col)
	{		
		if (col.name == "Personaje")
		{
			// With both cleared, OnTriggerStay does nothing until the next entry switches axes
			// again.
			ultimoAvanceX = 0;
			ultimoAvanceZ = 0;
		}
	}
}
