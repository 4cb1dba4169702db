/*
 * Holds the lang, scenes, dialogs and settings sheets as shared statics, each initialised once on
 * first use of Data.
 */
using DataTypes;
using UnityEngine;

public class Data {
	public static SheetLang lang = new SheetLang();
	public static SheetScenes scenes = new SheetScenes();
	public static SheetDialogs dialogs = new SheetDialogs();
	public static SheetSettings settings = new SheetSettings();

	static Data()
    {
		lang.Init();
		scenes.Init();
		dialogs.Init();
		settings.Init();
	}

}
