// Stand-in for the ad controller: it shows no ads, and only holds the three flags that
// PlayerCar_Script raises for it.
public static class _Juzoback
{
	public static bool Amatarasu;

	public static bool At_GamePlay;

	public static bool At_Game_Over;
}
