using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    static GestorPartida CargarNivel(int escenario = 0, int nivel = 1)
    {
        Juego.NuevoProceso();
        GestorPartida gestorPartida = Juego.Arrancar();
        GestorPartida.escenarioSel = escenario;
        GestorPartida.nivelSel = nivel;
        EscenaJuego.Crear();
        return gestorPartida;
    }

    [Fact]
    public void TheSelectedLevelLoadsWithItsDataPanelsAndFade()
    {
        CargarNivel();
        EngineLoop.Run(1.2f);
        Assert.True(EscenaJuego.Paneles().panelActo.activeSelf);
        Assert.Equal("Suburbs · Level 2", Escena.Buscar("/Menu/PanelesUI/PanelActo/Titulo").GetComponent<Text>().text);
        EngineLoop.Run(2.5f);
        Assert.True(EscenaJuego.Paneles().panelNombrePetardo.activeSelf);
        EngineLoop.Run(4f);
        Assert.NotNull(GameObject.Find("/Nivel"));
        Assert.Equal(new Vector3(1f, 6f, 0f), GameObject.Find("/Personaje").transform.position);
        Assert.False(EscenaJuego.Paneles().panelFondo.activeSelf);
        Assert.True(EscenaJuego.Personaje().permisoMover);
        Assert.Equal("15.0", Escena.Buscar("/Menu/MenuEnergia/Indicador/Texto").GetComponent<Text>().text);
        Assert.False(GameObject.Find("/Menu/MenuEnergia").GetComponent<ControlMenuEnergia>().MenuEnergiaEstaActivo());
    }
}
