using UnityEngine;
using UnityEngine.UI;

public static partial class Cenas
{
	static void MainLojas()
	{
	}
}
