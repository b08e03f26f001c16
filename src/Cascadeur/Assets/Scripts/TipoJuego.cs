// Nombres del tipo de juego usados en la seleccion de niveles (valores de GestorPartida.tipoJuegoSel)
public static class TipoJuego
{
	public const int JuegoNormal = GestorPartida.LVL_TIPO_HISTORIA;
	public const int JuegoPinyata = GestorPartida.LVL_TIPO_PINYATA;
}
