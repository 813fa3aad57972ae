using Xunit;

public class RegrasTest
{
	/// <summary>The number labels that the HUD, the shops and the popups show.</summary>
	[Fact]
	public void RotulosDeNumerosUsamAsUnidadesDoHud()
	{
		Jogo.Novo();
		SaveLoad s = SaveLoad.saveLoadScript;
		Assert.Equal(" 1,500", s.ConverteTexto(1500));
		Assert.Equal(" 2  Bi", s.ConverteTexto(2e9));
		Assert.Equal(" 1.5  Mi", s.ConverteTexto(1.5e6, true));
		Assert.Equal(" 3.0  Tri", s.ConverteTexto(3e12, true));
	}
}
