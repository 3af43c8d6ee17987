/*
 * Server endpoints. GetWords and GetImageWords are built from Domain once, when the class
 * initializes, so changing Domain later leaves them unchanged.
 */
using UnityEngine;

public class MyCons : MonoBehaviour
{
    public static string AppName = "8ballpool";
    public static string Domain = "https://api.wordgame.example/";
    public static string ImageDomain = "https://api.wordgame.example/uploads/";

    public static string GetWords = Domain + "api/get/words";
    public static string GetImageWords = Domain + "api/get/image_words";
}
