using UnityEngine;

public class ControlPoleaGiratoria : MonoBehaviour {

	public Transform poleaReferencia;
	public Transform[] poleasGiranComoPoleaReferencia;
	public Transform[] cuerdasContrapeso;
	public Transform contrapeso;

	public float yMinCuerdasContrapeso = 2.0f;
	public float yScaleMinCuerdasContrapeso = 2.5f;
		
	public float yMaxCuerdasContrapeso = 2.62f;
	public float yScaleMaxCuerdasContrapeso = 1.25f;
	
	public float yMinContrapeso = 0.75f;
	public float yMaxContrapeso = 2.0f;
		
	public float vueltasRecorrido = 2;
	
	
	private float giroAcumuladoRecorridoCompleto;
	
	private float yActualCuerdasContrapeso;
	private float yScaleActualCuerdasContrapeso;
	private float yActualContrapeso;
	
	
	private Rigidbody thisRigidbody;
	private float giroAcumulado = 0;
	
	
	
	void Start ()
	{
		thisRigidbody = GetComponent<Rigidbody>();
		//	en Academia el giro se hace más cortico para que se pueda usar de simple trampolín y saltar de un lado al otro
		if (GestorPartida.tipoJuegoSel == GestorPartida.LVL_TIPO_PINYATA && GestorPartida.NombreEscenaEnUnityDelNivelSel () == "final-0")
		{
			vueltasRecorrido /= 2.3f;
		}
		
		giroAcumuladoRecorridoCompleto = vueltasRecorrido * Mathf.PI * 2f;//	multiplica vueltas por 2 PI (rad) es igual a lo que gira en 360 grados
	}
	
	
	
	void Update ()
	{
		//		suma lo que vaya girando
		giroAcumulado += thisRigidbody.angularVelocity.z * Time.deltaTime;
		
		

		//	EL GIRO
		if ((giroAcumulado > 0 && thisRigidbody.angularVelocity.z > 0 && giroAcumulado < giroAcumuladoRecorridoCompleto)
			)	
		{ 
			if (thisRigidbody.angularVelocity.z < 0)								//	si el movimiento se hace más lento muy rápido, es que alguien está subiéndose o colgado, entonces acelera para 
			{						
				if (Mathf.Abs(thisRigidbody.angularVelocity.z) > 0.5f)
				{		
					thisRigidbody.AddRelativeTorque (Vector3.forward * Mathf.Sign(thisRigidbody.angularVelocity.z) * -0.5f);
				}
				else if (Mathf.Abs(thisRigidbody.angularVelocity.z) > 0.1f)
				{
					thisRigidbody.AddRelativeTorque (Vector3.forward *Mathf.Sign(thisRigidbody.angularVelocity.z) * (-0.25f/(Mathf.Abs(thisRigidbody.angularVelocity.z))));
				}
			}
		}
		else if ((giroAcumulado <= 0 && thisRigidbody.angularVelocity.z < 0) ||
		 (giroAcumulado >= giroAcumuladoRecorridoCompleto && thisRigidbody.angularVelocity.z > 0)	 
		)
		{
			Debug.Log ("FRENAR");
			thisRigidbody.AddRelativeTorque (Vector3.back * thisRigidbody.angularVelocity.z, ForceMode.Acceleration);//	en lugar de hacerle fuerza para que se devuelva, se usa el freno
		}
		else if (giroAcumulado < 0 && thisRigidbody.angularVelocity.z < 0.01f)
		{
			Debug.Log ("RETORNO");
			thisRigidbody.AddRelativeTorque (Vector3.forward * 0.04f, ForceMode.Acceleration);
		}
		else if (giroAcumulado > giroAcumuladoRecorridoCompleto && thisRigidbody.angularVelocity.z > -0.01f)
		{
			Debug.Log ("RETORNO");
			thisRigidbody.AddRelativeTorque (Vector3.back * 0.04f, ForceMode.Acceleration);
		}
		
		
		
		//	LA POLEA (algunas partes pueden estar inclinadas como en los niveles clasicos, en cambio la otra que se mueve seguirá el mismo giro)
		foreach (Transform poleaGiraComoReferencia in poleasGiranComoPoleaReferencia)
		{
			poleaGiraComoReferencia.rotation = poleaReferencia.rotation;
		}
		
		
		
		//	LAS CUERDAS Y EL CONTRAPESO
		//		para cada valor se calcula el valor actual basandose en el progreso actual (giroAcumulado/giroAcumuladoRecorridoCompleto)

		if (giroAcumulado <= 0)
		{
			yActualCuerdasContrapeso = yMinCuerdasContrapeso;
			yScaleActualCuerdasContrapeso = yScaleMinCuerdasContrapeso;
			yActualContrapeso = yMinContrapeso;
		}
		else if (giroAcumulado >= giroAcumuladoRecorridoCompleto)
		{
			yActualCuerdasContrapeso = yMaxCuerdasContrapeso;
			yScaleActualCuerdasContrapeso = yScaleMaxCuerdasContrapeso;
			yActualContrapeso = yMaxContrapeso;
		}
		else
		{
			yActualCuerdasContrapeso = yMinCuerdasContrapeso + (giroAcumulado/giroAcumuladoRecorridoCompleto * (yMaxCuerdasContrapeso-yMinCuerdasContrapeso));
			yScaleActualCuerdasContrapeso = yScaleMinCuerdasContrapeso + (giroAcumulado/giroAcumuladoRecorridoCompleto * (yScaleMaxCuerdasContrapeso-yScaleMinCuerdasContrapeso));
			yActualContrapeso = yMinContrapeso + (giroAcumulado/giroAcumuladoRecorridoCompleto * (yMaxContrapeso-yMinContrapeso));
		}
			
			
		foreach (Transform cuerda in cuerdasContrapeso)
		{
			cuerda.transform.localPosition = new Vector3 (cuerda.transform.localPosition.x, yActualCuerdasContrapeso, cuerda.transform.localPosition.z);
			cuerda.transform.localScale = new Vector3 (cuerda.transform.localScale.x, yScaleActualCuerdasContrapeso, cuerda.transform.localScale.z);				
		}
		contrapeso.transform.localPosition = new Vector3 (contrapeso.transform.localPosition.x, yActualContrapeso, contrapeso.transform.localPosition.z);
		
		
	}
}//class
