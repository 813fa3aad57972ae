using Xunit;

public class RegrasTest
{
	[Fact]
	public void RotulosDeNumerosUsamAsUnidadesDoHud()
	{
		SaveLoad s = new UnityEngine.GameObject("s").AddComponent<SaveLoad>();
		System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
		Assert.Equal(" 1,500", s.ConverteTexto(1500));
		Assert.Equal(" 2  Bi", s.ConverteTexto(2e9));
		Assert.Equal(" 1.5  Mi", s.ConverteTexto(1.5e6, true));
		Assert.Equal(" 3.0  Tri", s.ConverteTexto(3e12, true));
	}
}
