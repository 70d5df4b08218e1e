// A stand-in for the display-ad SDK: it loads no ad, it only prints the section it would load.
using System;

public static class AdController
{
    public const int TYPE_DISPLAY = 0;
    static string section;

    public static void initAdWithSectionId(string sectionId, int type)
    {
        section = sectionId;
    }

    public static void loadAd() => Console.WriteLine("AdController: would load a display ad for section " + section);
}
