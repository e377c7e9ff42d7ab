/*
 * Shared string constants for asset-bundle folders, suffixes and file names, plus a bundle output
 * folder built from Application.dataPath when the class is first initialised.
 */
using UnityEngine;

namespace GartaZa
{
    public static class LegendConstant
    {
        public const string croas = "Assets/GartaZaAssets/";
        public const string setbun = ".assetbundle";
        public const string undles = "AssetBundles";
        public const string nifest = ".manifest";
        
        public const string zyzootx = "LoveLegendFile.txt";
        public const string nifldg = "[ LoveLegend ]";
        public const string admsie = "YOUR_16CHAR_KEY!";

        public static readonly string tbund = $"{Application.dataPath}/../AssetBundle/AssetBundles";
        public static readonly string fgklpk = "|";
        public static readonly string lesest = "AssetBundles.manifest";
    }
}
