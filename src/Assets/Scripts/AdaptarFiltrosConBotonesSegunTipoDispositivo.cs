/*
 * On Grande and Grande4_3 screens, shrinks and shifts this filter-button group according to the
 * physical screen diagonal. It also moves two of the on/off children and resizes and recentres the
 * three on/off box colliders, so the touch areas fit the new layout. On other device types nothing
 * changes in Awake. Start sets a fixed local position when AspectoPantalla.iPhoneX() is true.
 */
using UnityEngine;

public class AdaptarFiltrosConBotonesSegunTipoDispositivo : MonoBehaviour
{

	public Transform tranformDerechaOnOff;
	public BoxCollider boxColliderDerechaOnOff;
	public Transform tranformArribaOnOff;
	public BoxCollider boxColliderArribaOnOff;
	public Transform tranformAbajoOnOff;
	public BoxCollider boxColliderAbajoOnOff;

	/// <summary>
	/// Stored as a field, but only Awake reads it.
	/// </summary>
	private float factorCorreccionSegunPulgadasDispositivo;
	private float reduccionMax = 0.2f;

	void Awake()
	{
		AspectoPantalla.TipoDispositivo tipoDispositivo = AspectoPantalla.ObtenerTipoDispositivo ();

		if ((tipoDispositivo == AspectoPantalla.TipoDispositivo.Grande4_3) ||
			(tipoDispositivo == AspectoPantalla.TipoDispositivo.Grande))
		{
			factorCorreccionSegunPulgadasDispositivo = CalcularFactorCorreccionSegunPulgadasDispositivo ();
			transform.localScale = Vector3.one - 
				(new Vector3 (reduccionMax, reduccionMax, 0) * factorCorreccionSegunPulgadasDispositivo);

			// The x offset works out to 512·f·0.2 − 75·f = 27.4·f and y to −76.8·f. For example, f
			// = 1 moves by (27.4, −76.8) with scale 0.8, and f = 0.5 moves by (13.7, −38.4) with
			// scale 0.9.
			transform.Translate((512*factorCorreccionSegunPulgadasDispositivo / (1/reduccionMax)) - 75*factorCorreccionSegunPulgadasDispositivo, -(384*factorCorreccionSegunPulgadasDispositivo / (1/reduccionMax)), 0);

			// These fixed y values (−150 and 0) are applied whatever the correction factor, on
			// both large device types.
			tranformDerechaOnOff.localPosition = new Vector3(tranformDerechaOnOff.localPosition.x, -150, tranformDerechaOnOff.localPosition.z);
			tranformArribaOnOff.localPosition = new Vector3(tranformArribaOnOff.localPosition.x, +0, tranformArribaOnOff.localPosition.z);

			// Only the y component of each collider size and centre is replaced; x and z keep
			// their scene values.
			boxColliderDerechaOnOff.size = new Vector3(boxColliderDerechaOnOff.size.x, 
				1.95f, boxColliderDerechaOnOff.size.z);
			boxColliderArribaOnOff.size = new Vector3(boxColliderArribaOnOff.size.x, 
				2.55f, boxColliderArribaOnOff.size.z);
			boxColliderAbajoOnOff.size = new Vector3(boxColliderAbajoOnOff.size.x, 
				2.55f, boxColliderAbajoOnOff.size.z);

			// Right is centred at 0, top at +0.4 and bottom at −0.4 in local collider units.
			boxColliderDerechaOnOff.center = new Vector3(boxColliderDerechaOnOff.center.x, 
				0, boxColliderDerechaOnOff.center.z);
			boxColliderArribaOnOff.center = new Vector3(boxColliderArribaOnOff.center.x, 
				+0.4f, boxColliderArribaOnOff.center.z);
			boxColliderAbajoOnOff.center = new Vector3(boxColliderAbajoOnOff.center.x, 
				-0.4f, boxColliderAbajoOnOff.center.z);
		}
	}

	void Start()
	{
		if(AspectoPantalla.iPhoneX())
		{
			transform.localPosition = new Vector3(627, 0, transform.localPosition.z);
		}
	}

	private float CalcularFactorCorreccionSegunPulgadasDispositivo()
	{
		float diagonalPantalla = Mathf.Sqrt (Mathf.Pow (Screen.width / Screen.dpi, 2) + Mathf.Pow (Screen.height / Screen.dpi, 2));
		// Maps the diagonal in inches to 0..1: 4.9 in or less gives 0, 9.5 in or more gives 1, and
		// 7.2 in gives 0.5.
		return Mathf.Max (0, Mathf.Min ((diagonalPantalla - 4.9f) / 4.6f, 1));
	}
}
