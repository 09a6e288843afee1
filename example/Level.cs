// The level scene "Nivel1".."Nivel18".
using UnityEngine;

public static partial class Scenes
{
	static void Level(int n)
	{
		Add<c>(Make("c"));
	}
}
