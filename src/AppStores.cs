using UnityEngine;
using System;
//App stores
[System.Serializable]
public enum AppStores{google,amazon,ios,slideme,opera,samsung,mobango} ;
