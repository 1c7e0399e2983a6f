/*
 * Holds game-wide constants and mutable static state: scene indices, item limits, game-over codes,
 * saved-setting defaults with their key strings, level limits and modes, and per-round statistics.
 * Every group in Names has a group of the same name in DefaultValues with the same member names,
 * so a key and its default are found by the same path. The static fields are shared by the whole
 * program, so a write anywhere is seen by every reader.
 */
using UnityEngine;
using Extra;
public class GameConstantLocal
{
	public static string localAdId = "com.example.app.android";

	public struct SceneIndex
	{
		public const int	MainMenu					= 1;
		public const int	LevelSelection				= 2;			//All Levels
		public const int	GunSelection				= 3;			//Gun Selection
		public const int	GamePlay					= 4;			//Gameplay Scene
		public const int	Store						= 6;			//Store	

		/// <summary>
		/// Unlike the constants around it, this is static and can change at runtime.
		/// </summary>
		public static int	Previous					= 0;			//From which scene we enter into game scene
	}

	public struct Items
	{
		public const int	MaxItemCount				= 6;

		public static int 	SelectedItem				= 0;			//Gun,Bullets etc are indexed from 0 to MaxItemCount
		
		public struct Status
		{
			public const int	Available				= 1;			//Levels,Gun etc are available or not
			public const int	NotAvailable			= 0;		
		}
	}

	public struct GameOverPossibilities
	{
	    //Neutral condition
        public const int LevelInProcedure               = 0;

        //For Level Cleared
        public const int LevelCleared                   = 1;

		/// <summary>
		/// The failure codes continue after LevelCleared: TimeUp is 2, LifeEnd is 3 and
		/// CiviliansDied is 4. Cast to int, they never collide with 0 or 1.
		/// </summary>
		public enum LevelFailed
		{
			TimeUp                                      = 2,
			LifeEnd,
			CiviliansDied
		};
	}


	public struct GamePlayerPrefs
	{
		//Default Values
		public struct DefaultValues
		{
			public struct Cash
			{
				public const int					CurrentCash					= 25000;
			}

			public struct Item
			{
				public const int					CurrentItem					= 0;
				public const int					AvailabilityOfItem			= 0;
				public const int					UnlimitedBullets			= 0;
			}
			
			public struct Level
			{	
				/// <summary>
				/// Levels count from 1 here, while CurrentItem defaults to index 0.
				/// </summary>
				public const int					UnlockedLevels				= 1;
				public const int					CurrentLevel				= 1;
				public const int					GameModeAvailable			= 0;
			}

			public struct Rating
			{
				public const int					GameRated					= 0;
				public const int					RateUsPanalCountDown		= 2;
			}

			public struct Setting
			{
				public const float					SoundVolume					= 0.7f;
				public const float					Sensetivity					= 0.3f;
			}
		}
		//Names
		public struct Names
		{
			public struct Cash
			{
				public const string					CurrentCash					= "CurrentCash";
			}
			public struct Item
			{
				public const string					CurrentItem					= "CurrentItem";
				public const string					AvailabilityOfItem			= "AvailabilityOfItem";
				public const string					UnlimitedBullets			= "UnlimitedBullets";
			}
			public struct Level
			{	
				public const string					CurrentLevel				= "CurrentLevel";
				public const string					UnlockedLevels				= "UnlockedLevels";
				public const string					GameModeAvailable			= "GameModeAvailable";
			}

			public struct Rating
			{
				public const string					GameRated					= "GameRated";
				public const string					RateUsPanalCountDown		= "RateUsPanalCountDown";
			}

			public struct Setting
			{
				public const string					SoundVolume					= "SoundVolume";
				public const string					Sensetivity					= "Sensetivity";
			}
		}
	}
	
	public struct Level
	{
		public const int LastLevel				= 25;           //We have total 25 Levels
		
		// Modes of the Game
		public struct Mode
		{
			/// <summary>
			/// At 21, this lies within the 25 levels set by LastLevel.
			/// </summary>
			public const int UnlockingLevel		= 21;			//Unlocking the Game Mode
			
			public enum Type
			{
				MissionMode						= 0,
				AdvantureMode					= 1,
			};
		}
	}

    public static bool showLocalAd;
    /// <summary>
    /// An int, so it can hold LevelInProcedure, LevelCleared, or a LevelFailed value cast to int.
    /// </summary>
    public static int GameOverPossibility;
    /// <summary>
    /// Defaults to MissionMode, since that member is 0.
    /// </summary>
    public static Level.Mode.Type GameMode;

    #region For Calulation

    /// <summary>
    /// These statistics are static, so they survive scene loads until something overwrites them.
    /// </summary>
    public static int RemainingTime;
    public static int HeadShots;
    public static int Kills;
    public static float accuracyPercentage;

    #endregion
}
