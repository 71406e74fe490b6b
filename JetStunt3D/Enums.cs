/// <summary>
/// The game's enums. Several are used as array indices, prefab names, PlayerPrefs text or JSON
/// keys, so member order and names matter.
/// </summary>
public enum EMenu { MainMenu, LevelSelectionMenu, ShopMenu, EnvironmentSelectionMenu, AchievementMenu, MoreGamesMenu, SummaryMenu, None }

/// <summary>
/// Scenes builds each store item by parsing a jet data entry's "name" with Enum.Parse, so these
/// members must spell the names in JetProperties.json exactly.
/// </summary>
public enum JetType { Jet_Jay, Jet_Jeppy, Jet_Jolly, Jet_Motty, Jet_Nosy }

/// <summary>
/// The first four names match the level data files: Scenes.LevelData reads "Levels" plus the part
/// of a ring prefab name before '_', so "Forest_07" reads LevelsForest.json.
/// </summary>
public enum EnvironmentType { Field, Forest, Ocean, Desert, None }

public enum AchievementType
{
	Newbie, Rookie, Talented, Professional, Field, Forest, Ocean, Desert, FieldExpert, ForestExpert,
	OceanExpert, DesertExpert, Jay, Jeppy, Jolly, Motty, Nosy, CoinCollector, CoinSaver,
	PotentialMillionaire, Speedo, SpeedyPilot, StuntPilot, RiskTaker, GoldenMedal
}

public enum TransitionType { none, Movement, Translate, Scale }

/// <summary>
/// Scenes.Prefab returns no HUD prefab unless its name is one of these members, GameLogo or Planes.
/// </summary>
public enum IconType { Icon_Shop, Icon_Achievement, Icon_Exit, Icon_Info, Icon_Back }

public enum MessageBoxType { OK, OK_CANCEL }

/// <summary>
/// FadeManager.FadeTo tweens to alpha 1 only for FadeToBlack; FadeToNormal and Out both end at
/// alpha 0.
/// </summary>
public enum EFadeType { FadeToNormal, FadeToBlack, Out }

public enum PurchaseType { None, CoinsSmallPack, CoinsMediumPack, CoinsLargePack }

/// <summary>
/// Scenes.Page casts a page index to this type for its caption, so index 0 shows Accelerator, 1
/// Dodge and 2 Brake.
/// </summary>
public enum TutorialType { Accelerator, Dodge, Brake }

public enum GameType { RingsAndCoins }

public enum ELanguage { ELang_English, ELang_Myanmar }

public enum ScreenAspectRatio { WideScreen_16x9 }

public enum PelteRia_HttpType { GET, POST }
