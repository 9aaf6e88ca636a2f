// Stand-in for the studio's promo plugin: it prints the request.
using System;

public static class TelbetorPromo
{
	public static void RequestTelbetorPromo() { Console.WriteLine("Promo: requested"); }
}
