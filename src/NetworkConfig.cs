using UnityEngine;


public class NetworkConfig
{
    public static string IP_RENLAVEX = "game-server.example";
    public static string IP_TALDARIA = "game-server.example";
    public static string IP_RENBENIX = "game-server.example";
    public static string IP_TALDARIA2 = "game-server.example";

    /// <summary>
    /// The only port defined here; it is named after the RENBENIX host.
    /// </summary>
    public static int PORT_RENBENIX = 22322;
}
