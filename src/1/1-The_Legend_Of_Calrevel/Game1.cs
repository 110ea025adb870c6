/*
 * Runs a two-player platformer on the XNA game loop, in which one player is a man and the other a
 * woman who can also fly. Initialize resets all state and builds the menus, LoadContent loads art
 * and sound and lays out the first level screens, and Update runs the handler for the current
 * Gamestate: controller pick, menus, main play, boss fight, ending cutscene or credits. Level
 * geometry is parsed from text files into shared lists of terrain, steps, switches, hooks,
 * runways, continue points and gates, each screen shifted right by greatestX so screens chain left
 * to right. During play, UpdateCore copies these lists and the tuning values into both characters
 * each frame before they move, while handleCull removes old terrain, streams in new screens and
 * saves the reached continue point through EasyStorage. Draw renders everything in one
 * back-to-front sprite batch, with world positions shifted by the camera.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using System.IO;
using EasyStorage;
namespace Calrevel
{
    /// <summary>
    /// This is the main type for your game.
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Divisors that turn the 0–10 option volumes into the 0–1 range passed to SoundEffect.Play
        /// and to the characters; for example an fxVolume of 9 gives 0.9. All three are 10, so code
        /// that divides by MUSIC_MAX gets the same result as code that divides by FX_MAX.
        /// </summary>
        private const float FX_MAX = 10.0f;
        private const float MUSIC_MAX = 10.0f;
        private const float VOICE_MAX = 10.0f;
        /// <summary>
        /// Back-buffer size applied in Initialize. The camera's one-third and two-thirds follow
        /// lines, the HUD positions, the faery trigger check (players above y 720) and the
        /// full-screen video rectangle are all derived from these two values.
        /// </summary>
        int SCREEN_HEIGHT = 720;
        int SCREEN_WIDTH = 1280;
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        /// <summary>
        /// Update and Draw branch on this value. The in-game pause menu is not a separate state: it
        /// is the gameMenuMode flag, checked inside Playing and Boss.
        /// </summary>
        enum Gamestate {Initialising, Menus, Playing,Boss, Cutscene, Paused, Credits};
        Gamestate gameState;

        //constant save file name - should not be changed once opened. Get none if changed!!!
        private const string saveFileName = "The_Legend_Of_Calrevel_SaveGame1";
        /// <summary>
        /// The container and file name are passed together to every SaveAsync, Load and FileExists
        /// call. A save written under one pair is invisible to a build that uses another pair.
        /// </summary>
        private const string containerName = "The_Legend_Of_Calrevel_SaveContainer1";
        private bool GameSaveRequested = false;


        //load  and save
        EasyStorage.IAsyncSaveDevice saveDevice = null;
        IAsyncResult result;
        object stateobj;
        StorageDevice device;
        bool doSaving;
        /// <summary>
        /// Milliseconds left to show the memory-card icon. handleCull sets it to 1000 when it tries
        /// a save, Update counts it down by the frame time, and Draw shows the icon while it is
        /// above zero and a save device exists.
        /// </summary>
        long saveIconCount;
        /// <summary>
        /// Whether the main menu has already asked the save device for an existing save. Initialize
        /// clears it, so the check runs again every time the menus are re-entered.
        /// </summary>
        bool saveFileCheck;
        /// <summary>
        /// loadedIn, loadedInX and loadedInY are filled by loadGame's read callback. Initialize
        /// resets them to false, 50 and 50, and ContinueFromMenu only trusts the coordinates once
        /// loadedIn is true.
        /// </summary>
        bool loadedIn;
        int loadedInX;
        int loadedInY;
        /// <summary>
        /// Running right edge of the loaded level, in world x. LoadLevelFromFile adds it to every x
        /// it reads and then grows it by the screen width at the end of the file. wipeData and the
        /// ending branch reset it before loading a screen at a chosen origin.
        /// </summary>
        float greatestX;

        //promptSavedevice
        private bool firstPrompt = false;





        /// <summary>
        /// Last continue point successfully handed to saveGame. handleCull compares it by reference
        /// with the woman's current point, so each newly reached point is saved once. The fresh
        /// instance made here matches no loaded point, so the first point reached always triggers a
        /// save.
        /// </summary>
        ContinuePoint saveContinuePoint = new ContinuePoint();
        /// <summary>
        /// Set once the man's controller is chosen on the title screen. Initialize does not clear
        /// it, so after R or a return to the title the man's pad stays chosen and the next Start
        /// from another pad goes straight to the woman pick.
        /// </summary>
        bool oneDone = false;

        /// <summary>
        /// Called once both controllers are chosen. It builds a SharedSaveDevice, puts it in the
        /// component list in place of any earlier device so the framework updates it each frame,
        /// wires the cancel and disconnect handlers, and then shows the device selector. The local
        /// variable deliberately shadows the field until the assignment below.
        /// </summary>
        public void promptSaveDevice()
        {
            //instantiate and define event handlers
            EasyStorage.SharedSaveDevice saveDevice = new EasyStorage.SharedSaveDevice();
            // On the first call the field is still null. On later calls this takes the previous
            // device out of the component list so that two devices are never updated at once.
            Components.Remove(this.saveDevice as IGameComponent);
            Components.Add(saveDevice);
            this.saveDevice = saveDevice;
            // If the player cancels the device selector, the response asks EasyStorage to force a
            // device choice instead of carrying on without storage.
            saveDevice.DeviceSelectorCanceled += (s, e) => e.Response = SaveDeviceEventResponse.Force;
            saveDevice.DeviceDisconnected += new EventHandler<SaveDeviceEventArgs>(this.onDeviceDisconnected);

            //triggers device prompt. PromptForDevice() must be called before interacting with
            //SharedSaveDevice.
            saveDevice.PromptForDevice();

            //keep the device once the user has selected one
            saveDevice.DeviceSelected += (s, e) =>
            {
                // The sender is the device created above, so this re-stores the same object in the
                // field once the player has picked a storage location.
                this.saveDevice = (EasyStorage.SaveDevice)s;
                
            };
        }

        /// <summary>
        /// Clearing the field makes saveGame and loadGame return false and makes the menu's save
        /// check wait, until a device is ready again. The Force response asks EasyStorage to prompt
        /// for a replacement device.
        /// </summary>
        void onDeviceDisconnected(object s, SaveDeviceEventArgs e)
        {
            saveDevice = null;
            e.Response = SaveDeviceEventResponse.Force;
        }


        /// <summary>
        /// Writes the x and y coordinates as two text lines. It returns true as soon as the save
        /// has been queued, not when the write has finished. A false result (no device, or device
        /// not ready) leaves saveContinuePoint unchanged in handleCull, so the same point is tried
        /// again on a later call.
        /// </summary>
        public bool saveGame(int x, int y)
    {
        //Start an asynchronous save with our callback function.
        if (saveDevice != null && saveDevice.IsReady)
        {
            // The delegate runs when EasyStorage supplies the stream. The x and y values are
            // captured now, so later changes to the continue point do not alter this save.
            saveDevice.SaveAsync(containerName, saveFileName, delegate(Stream stream)
                {
                    // Disposing the writer flushes the two lines and closes the stream EasyStorage
                    // passed in.
                    using (StreamWriter writer = new StreamWriter(stream))
                    {
                        writer.WriteLine(x);
                        writer.WriteLine(y);
                    }
                });
            return true;
        }
        else
            return false;
    }

        /// <summary>
        /// Reads back the two lines written by saveGame. It returns true whenever a ready device
        /// exists, even if no save file is present, so callers must test loadedIn rather than the
        /// return value. A file with fewer than two lines, or with non-numeric text, makes
        /// int.Parse throw inside the callback.
        /// </summary>
        public bool loadGame()
    {
        if (saveDevice != null && saveDevice.IsReady)
        {
            // Make sure the file is there
            if (saveDevice.FileExists(containerName, saveFileName))
            {
                // Load our file using the filename and our load callback
                saveDevice.Load(containerName, saveFileName,
                    delegate(Stream stream)
                    {
                        // Only after both numbers parse is loadedIn set, so loadedInX and
                        // loadedInY are never half-updated when ContinueFromMenu reads them.
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            loadedInX = int.Parse(reader.ReadLine());
                            loadedInY = int.Parse(reader.ReadLine());
                            loadedIn = true;
                        }
                    }
                );
            }
            return true;
        }
        else
            return false;
    }

        /// <summary>
        /// Registers the gamer services component, which the Guide calls (trial mode, marketplace,
        /// message box) and Gamer.SignedInGamers rely on.
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            Components.Add(new GamerServicesComponent(this));
        }

        /// <summary>
        /// Resets every gameplay, menu, physics and option field to its start-of-game value.
        /// Besides the first start, it runs when R is held, when a player exits to the main menu,
        /// and when the credits end, so any new field that must reset belongs here.
        /// </summary>
        protected override void Initialize()
        {
            graphics.PreferredBackBufferHeight = SCREEN_HEIGHT;
            graphics.PreferredBackBufferWidth = SCREEN_WIDTH;
            // ApplyChanges resizes the back buffer immediately, rather than on the next device
            // reset.
            graphics.ApplyChanges();
            greatestX = 0;
            gameState = Gamestate.Initialising;
            introVideoPlayed = false;
            initializationTime = 0;
            drawTitle = false;
            drawWarning = false;
            // Volumes start at 9 on the 0–10 scale that the option menus step through one unit at
            // a time.
            fxVolume = 9.0f;
            musicVolume = 9.0f;
            voiceVolume = 9.0f;
            autosave = true;
            womanPrompts = true;
            manPrompts = true;
            musicPlaying = false;
            music = new InGameMusic();

            //main menus
            string[] optionNames = { "Sound FX Volume", "Music Volume", "Voice Volume", "Man Vibration", "Woman Vibration", "Back" };
            currentMenuScreen = 0;
            currentMenuItem = 0;
            mainMenus = new List<MenuScreen>();
            mainMenus.Add(new MenuScreen(0, 0));
            mainMenus.Add(new MenuScreen(1, 0));
            // Trial mode swaps the first two main-menu items. Continue starts unavailable (drawn
            // grey) and is enabled by UpdateMenu only if a save file exists. Main-menu items are
            // 100 pixels apart starting at y 72.
            if (Guide.IsTrialMode)
            {
                mainMenus[0].items.Add(new MenuItem("Buy", 128, 72, true));
                mainMenus[0].items.Add(new MenuItem("Start Trial Game", 128, 172, true));
            }
            else
            {
                mainMenus[0].items.Add(new MenuItem("Continue", 128, 72, false));
                mainMenus[0].items.Add(new MenuItem("Start Main Game", 128, 172, true));
            }
            mainMenus[0].items.Add(new MenuItem("Options", 128, 272, true));
            mainMenus[0].items.Add(new MenuItem("Credits", 128, 372, true));
            mainMenus[0].items.Add(new MenuItem("Exit", 128, 472, true));
            // The order of optionNames fixes the item indices the option handlers test: 0 FX, 1
            // music, 2 voice, 3 man vibration, 4 woman vibration, 5 back. Rows are 70 pixels
            // apart, so Back sits at y 72 + 350 = 422.
            for (int i = 0; i < optionNames.Length; i++)
            {
                mainMenus[1].items.Add(new MenuItem(optionNames[i], 128, 72 + 70 * i, true));
            }

            //in-game menus
            gameMenuScreen = 0;
            gameMenuItem = 0;
            gameMenus = new List<MenuScreen>();
            // In-game menu item indices 0, 1 and 2 (resume, options, exit to main menu) are the
            // ones UpdateGameMenus tests.
            gameMenus.Add(new MenuScreen(0, 0));
            gameMenus[0].items.Add(new MenuItem("Resume Game", 256, 144, true));
            gameMenus[0].items.Add(new MenuItem("Options", 256, 214, true));
            gameMenus[0].items.Add(new MenuItem("Exit to Main Menu", 256, 284, true));
            gameMenus.Add(new MenuScreen(1, 0));
            for (int i = 0; i < optionNames.Length; i++)
            {
                // In-game option rows start at y 142 in 70-pixel steps. Draw prints the current
                // values in a column at x 700 on these same rows.
                gameMenus[1].items.Add(new MenuItem(optionNames[i], 256, 142 + 70 * i, true));
            }

            videoPlayer = new VideoPlayer();
            videoPlaying = false;
            playCreditsVideo = false;
            creditsVideoPlaying = false;
            // Target rectangle for drawing a video frame over the whole screen.
            screen = new Rectangle(GraphicsDevice.Viewport.X, GraphicsDevice.Viewport.Y, SCREEN_WIDTH, SCREEN_HEIGHT);
            debugMode = false;
            gameMenuMode = false;

            gameRectangles = new List<TerrainRectangle>();
            gameRunways = new List<BirdRunway>();
            gameWomanGates = new List<WomanGate>();
            gameContinuePoints = new List<ContinuePoint>();
            gameSteps = new List<Step>();
            gameSwitches = new List<Switch>();
            gameHookSwitches = new List<HookSwitch>();
            gameCharacters = new List<Character>();
            gameHumans = new List<Human>();
            parallaxScroller = new ParallaxScroller();

            //physics
            boostIncrement = 0.3f;
            // Starting tuning values. UpdateCore copies them into the characters every frame, the
            // debug keys in UpdateDebug nudge them, and changeWorldParameters and
            // bossFightParameteres overwrite some of them at fixed points in the game.
            flapIncremement = 0.1f;
            humanGravity = 0.0012f;
            birdGravity = 0.0004f;
            jumpVel = 0.6f;
            maxA = 0.005f;
            maxV = 0.23f;
            friction = 0.9f;
            cameraXpos = 0;
            springConstant = 0.0001f;
            swingIncrement = 0.006f;
            ropeIncrement = 1.5f;

            // Overlay text lines that UpdateDebug rebuilds each frame and Draw prints in debug
            // mode.
            humanGravString = "";
            jumpVelString = "";
            maxAstring = "";
            maxVstring = "";
            frictionString = "";
            manAccX = "";
            manVelX = "";
            springString = "";
            manPosString = "";
            deltaString = "";
            phi0string = "";
            currentTimeString = "";
            dThetaString = "";
            swingIncrementString = "";
            ropeIncrementString = "";
            birdGravString = "";
            flapIncrementString = "";
            boostIncrementString = "";

            // firstParameterChange makes the burnt-forest switch at parameterChangeX happen once.
            // cleanScreen, with transitionCount and bossScreen, drives the loading of boss
            // screens.
            firstParameterChange = false;
            cleanScreen = false;
            transitionCount = 0;
            bossScreen = 0;
            stickSet = false;
            cloudPosX = 0;
            doSaving = false;
            manFallPlaying = false;
            womanFallPlaying = false;
            cutsceneCount = 0;
            creditsPos = Vector2.Zero;
            introCountdown = 0;
            cameraLockout = false;
            // screen13.txt is the last start screen loaded in LoadContent, so handleCull and
            // ContinueFromMenu begin streaming from screen14.
            screenNumber = 13;
            // World x the woman must pass to trigger the one-time change to burnt-forest tuning
            // and art.
            parameterChangeX = 54000.0f;
            saveFileCheck = false;
            loadedIn = false;
            loadedInX = 50;
            loadedInY = 50;
            // Cleared so the next Update rebuilds the vibration helpers for whichever controller
            // indices are assigned at that point.
            vibrationIndexSet = false;
            saveIconCount = 0;
            // In XNA the base Initialize goes on to run LoadContent. That rebuilds the characters
            // and refills the level lists that were just emptied above.
            base.Initialize();
        }

        /// <summary>
        /// Loads all textures, fonts, songs and effects, builds the characters with their
        /// animations and shared sounds, fills the parallax layers and music lists, and lays out
        /// the start screens. The faery voice events are added last.
        /// </summary>
        protected override void LoadContent()
        {
            menuFrame = Content.Load<Texture2D>("Art/Backgrounds/Menu_Frame");
            spriteBatch = new SpriteBatch(GraphicsDevice);
            menuFont = Content.Load<SpriteFont>("MenuFont");
            debugFont = Content.Load<SpriteFont>("DebugFont");
            titleScreen1 = Content.Load<Texture2D>("Art/PlayerSelect/Player1_select");
            titleScreen2 = Content.Load<Texture2D>("Art/PlayerSelect/Player2_select");
            // The title screen starts on the first-player select image. gameInitialising swaps in
            // the second image once the man's controller is chosen.
            titleScreen = titleScreen1;
            autoSaveWarning = Content.Load<Texture2D>("Art/autoSaveWarning");
            menuBackground = Content.Load<Texture2D>("Art/Menus/Main_Menu_2");
            menuSong = Content.Load<Song>("Music/MainTheme");
            gameMenuBox = Content.Load<Texture2D>("Art/Menus/Game_Menu_Screen");
            whiteSquareTexture = Content.Load<Texture2D>("whiteSquare");

            //characters
            gameArrow = new Arrow(0, Color.White, Content.Load<Texture2D>("Art/Arrow"));
            gamePowerBar = new PowerBar(new Vector2(300, 664), 0.6f, 300, Content.Load<Texture2D>("Art/Tilesets/Forest1/phPowerBar"));
            mFlapBar = new PowerBar(new Vector2(700, 664), 100, 2, Content.Load<Texture2D>("Art/Tilesets/Forest1/phFlapBar"));
            // The woman shares the arrow and both power bars with the HUD drawing code, and the
            // man keeps a reference to her.
            gameWoman = new Woman(new Vector2(120, 250), Content.Load<Texture2D>("Art/SpriteSheets/woman-spritesheet_revised"), gameArrow, gamePowerBar, mFlapBar);
            gameMan = new Man(new Vector2(120, 450), Content.Load<Texture2D>("Art/SpriteSheets/male_spritesheet_final"), gameWoman);
            gameTRex = new TRex(new Vector2(150, 532), Content.Load<Texture2D>("Art/SpriteSheets/TRex_Animation"));
            gameBirdFaery = new BirdFaery(new Vector2(50), Content.Load<Texture2D>("Art/SpriteSheets/Bird_Faery_SpriteSheet_Animated"));
            gameDuck = new Duck(new Vector2(33, 600), Content.Load<Texture2D>("Art/SpriteSheets/calrevel-spritesheet"));
            gameMuffin = new Muffin(new Vector2(300, 224), Content.Load<Texture2D>("Art/SpriteSheets/Muffin"));
            // The order matters: UpdateCore writes gameHumans[0] as the man and gameHumans[1] as
            // the woman every frame.
            gameHumans.Add(gameMan);
            gameHumans.Add(gameWoman);
            setManAnimations();
            setWomanAnimation();
            setTRexAnimation();

            //world textures
            gameHookTexture = Content.Load<Texture2D>("Art/Hook");
            ropeTexture = Content.Load<Texture2D>("Art/phRopeElement");
            // The rope texture is stored on a static field of Man. The rope drawing in Draw spaces
            // its segments by that texture's width plus 2 pixels.
            Man.chordTexture = ropeTexture;
            Texture2D switchTexture = Content.Load<Texture2D>("Art/Switch");
            flapBarTexture = Content.Load<Texture2D>("Art/FlapBar");
            flapBar2 = Content.Load<Texture2D>("Art/FlapBar_2");
            flapBar3 = Content.Load<Texture2D>("Art/FlapBar_3");
            strengthBarTexture = Content.Load<Texture2D>("Art/StrengthBar");
            clouds = Content.Load<Texture2D>("Art/Backgrounds/Clouds");
            // A copy of the normal cloud texture, kept so the ending cutscene can restore it after
            // the burnt-forest swap.
            originalClouds = clouds;
            forest0 = Content.Load<Texture2D>("Art/Backgrounds/Background_0");
            forest1 = Content.Load<Texture2D>("Art/Backgrounds/Background_1");
            forest2 = Content.Load<Texture2D>("Art/Backgrounds/Background_2");
            burntClouds = Content.Load<Texture2D>("Art/Backgrounds/Burnt_Clouds");
            burnedForest0 = Content.Load<Texture2D>("Art/Backgrounds/Burned_Background_0");
            burnedForest1 = Content.Load<Texture2D>("Art/Backgrounds/Burned_Forest_1");
            burnedForest2 = Content.Load<Texture2D>("Art/Backgrounds/Burned_Forest_2");
            birdFaeryTexture = Content.Load<Texture2D>("Art/SpriteSheets/Bird Faery");
            creditsTexture = Content.Load<Texture2D>("Art/Videos/Credits Video");
            cameraLockoutTexture = Content.Load<Texture2D>("Art/Camera_icon");
            // The second number per layer falls from 1.0 to 0.7 from the back layer to the front.
            // changeWorldParameters and the ending branch replace only the textures of the first
            // three layers; the fourth keeps its texture.
            parallaxScroller.layerList.Add(new ParallaxLayer(forest0, 0.1f, 1.0f));
            parallaxScroller.layerList.Add(new ParallaxLayer(forest1, 0.5f, 0.9f));
            parallaxScroller.layerList.Add(new ParallaxLayer(forest2, 0.65f, 0.8f));
            parallaxScroller.layerList.Add(new ParallaxLayer(Content.Load<Texture2D>("Art/Backgrounds/Background_3"), 0.8f, 0.7f));
            cage = Content.Load<Texture2D>("Art/Backgrounds/Cage");

            //music
            music.forestSongs.Add(Content.Load<Song>("Music/ForestPlatform"));
            music.forestSongs.Add(Content.Load<Song>("Music/LevelTrack1"));
            music.forestSongs.Add(Content.Load<Song>("Music/MainTheme"));
            music.forestSongs.Add(Content.Load<Song>("Music/IntroScene"));
            music.burntForestSongs.Add(Content.Load<Song>("Music/ForestPlatform(Level2)"));
            music.bossSongs.Add(Content.Load<Song>("Music/BossFight"));
            // Selects the forest song list for in-game music until changeWorldParameters or
            // bossFightParameteres picks another list.
            music.setForest();

            //sound effects
            menuBack = Content.Load<SoundEffect>("Sound FX/Menu/Menu Back");
            menuSelect = Content.Load<SoundEffect>("Sound FX/Menu/Menu Select");
            menuUpDown = Content.Load<SoundEffect>("Sound FX/Menu/Menu UpDown");
            birdCorr = Content.Load<SoundEffect>("Sound FX/In_Game/BirdCorr");
            ContinuationPointFinal = Content.Load<SoundEffect>("Sound FX/In_Game/ContinuationPointFinal");
            grapplingHookFinal = Content.Load<SoundEffect>("Sound FX/In_Game/GrapplingHookFinal");
            hitCeiling = Content.Load<SoundEffect>("Sound FX/In_Game/Hit Ceiling");
            hitWall = Content.Load<SoundEffect>("Sound FX/In_Game/Hit Wall");
            jumping = Content.Load<SoundEffect>("Sound FX/In_Game/Jumping");
            landing = Content.Load<SoundEffect>("Sound FX/In_Game/Landing");
            switchPressed = Content.Load<SoundEffect>("Sound FX/In_Game/SwitchPressed");
            switchReleased = Content.Load<SoundEffect>("Sound FX/In_Game/SwitchReleased");
            introSpeech = Content.Load<SoundEffect>("Sound FX/Intro_Speech");
            // A held instance, rather than a fire-and-forget Play, so HandleIntroVideo can stop
            // the speech when the intro is skipped.
            introSpeechInstance = introSpeech.CreateInstance();
            carryEnded = Content.Load<SoundEffect>("Sound FX/In_Game/CarryEnded");

            // Both characters share the same effect objects. Sounds for actions only one character
            // has (hook, jump, carry start, bird) go to that character only.
            gameMan.resetSound = menuBack;
            gameWoman.resetSound = menuBack;
            gameMan.hitCeiling = hitCeiling;
            gameWoman.hitCeiling = hitCeiling;
            gameMan.hitWall = hitWall;
            gameWoman.hitWall = hitWall;
            gameMan.landing = landing;
            gameWoman.landing = landing;
            gameMan.switchPressed = switchPressed;
            gameWoman.switchPressed = switchPressed;
            gameMan.switchReleased = switchReleased;
            gameWoman.switchReleased = switchReleased;
            gameMan.contiuationPointFinal = ContinuationPointFinal;
            gameWoman.contiuationPointFinal = ContinuationPointFinal;
            gameMan.grapplingHookFinal = grapplingHookFinal;
            gameMan.jumpingSound = jumping;
            gameMan.carryInitiated = Content.Load<SoundEffect>("Sound FX/In_Game/CarryInitiated");
            gameWoman.birdCorr = birdCorr;
            gameMan.carryEnded = carryEnded;
            gameWoman.carryEnded = carryEnded;

            f_boss_0 = Content.Load<SoundEffect>("Sound FX/Faery_Voice/boss_0");
            f_boss_1 = Content.Load<SoundEffect>("Sound FX/Faery_Voice/boss_1");
            f_boss_2 = Content.Load<SoundEffect>("Sound FX/Faery_Voice/boss_2");
            manScream = Content.Load<SoundEffect>("Sound FX/ManScream");
            womanScream = Content.Load<SoundEffect>("Sound FX/WomanScream");
            trexMuffin = Content.Load<SoundEffect>("Sound FX/In_Game/TRexEatingMuffin");
            trexRoar = Content.Load<SoundEffect>("Sound FX/In_Game/TRexRoar");
            introVideoScreen = Content.Load<Texture2D>("Art/Videos/IntroVideo_alt");
            endingCutscene = Content.Load<SoundEffect>("Sound FX/Ending_Cutscene");
            memoryLogo = Content.Load<Texture2D>("Art/Memory_logo");

            //first screens of the level
            string[] startScreens = { "screen0.txt", "screen4.txt", "screen7.txt", "screen8.txt", "screen10.txt", "screen11.txt", "screen12.txt", "screen13.txt" };
            // Each file is offset by the greatestX left by the file before it, so these screens
            // sit side by side in this order. Reordering the array would move screens in the
            // world.
            foreach (string screenFile in startScreens)
            {
                LoadLevelFromFile(screenFile);
            }
            // A textureless strip from y -50 to 0 across the full loaded width, acting as terrain
            // along the top edge. Draw skips it because its texture is null.
            gameRectangles.Add(new CustomTerrain(new Vector2(0, -50), new Vector2(greatestX, 50), null));
            // Runs after the level load and uses the faery created just above.
            setFaeryEvents();
        }

        /// <summary>
        /// SignedInGamers returns null when nobody is signed in on that controller, in which case
        /// purchase is refused.
        /// </summary>
        public bool CanPurchaseContent(PlayerIndex player)
        {
            SignedInGamer gamer = Gamer.SignedInGamers[player];
            return gamer != null && gamer.Privileges.AllowPurchaseContent;
        }

        /// <summary>
        /// Builds the faery's voice lines in ascending trigger-x order. UpdateCore hands the
        /// players' x positions to checkForEvent, and ContinueFromMenu and advanceCpoint mark lines
        /// as played by comparing their trigger x with the position a player jumps to.
        /// </summary>
        private void setFaeryEvents()
        {
            // Each call loads the named clip from the faery voice folder and stores it with its
            // trigger x and a duration.
            Action<float, string, long> addEvent = (triggerX, clip, duration) =>
                gameBirdFaery.eventsList.Add(new FaeryEvent(triggerX, Content.Load<SoundEffect>("Sound FX/Faery_Voice/" + clip), duration));

            addEvent(120, "f_120", 6000);
            addEvent(887, "f_887", 4000);
            addEvent(1355, "f_1355", 11000);
            addEvent(1800, "f_1800", 3000);
            addEvent(2100, "f_2100", 4000);
            addEvent(2800, "f_2800", 3000);
            addEvent(3300, "f_3300", 2500);
            addEvent(3700, "f_3700", 4000);
            addEvent(4800, "f_4800", 7000);
            addEvent(5400, "f_5400", 9000);
            addEvent(6000, "f_6000", 9000);
            addEvent(6500, "f_6500", 4000);
            addEvent(7200, "f_7200", 9000);
            addEvent(8500, "f_8500", 2000);
            addEvent(9700, "f_9700", 3000);
            addEvent(10600, "f_10600", 3500);
            addEvent(11500, "f_11500", 7000);
            addEvent(12100, "f_12100", 7000);
            addEvent(14000, "f_14000", 9000);
            addEvent(15100, "f_15100", 3000);
            addEvent(15500, "f_15500", 6000);
            addEvent(16900, "f_16300", 2500);
            addEvent(19300, "f_19300", 7400);
            addEvent(20100, "f_20100", 5200);
            addEvent(20800, "f_20800", 1600);
            addEvent(21800, "f_21800", 9100);
            addEvent(22800, "f_22800", 1600);
            addEvent(23000, "f_23000", 14600);
            addEvent(23800, "f_23800", 4100);
            addEvent(25500, "f_25500", 1650);
            addEvent(27500, "f_27500", 2450);
            addEvent(28200, "f_28200", 7900);
            addEvent(29500, "f_29500", 5580);
            addEvent(33300, "f_33300", 7900);
            addEvent(35000, "f_35000", 1970);
            addEvent(35500, "f_35500", 2100);
            addEvent(36700, "f_36700", 3800);
            addEvent(38600, "f_38600", 4100);
            addEvent(42000, "f_42000", 2950);
            addEvent(44800, "f_44800", 4900);
            addEvent(46700, "f_46700", 4200);
            addEvent(49500, "f_49500", 4500);
            addEvent(53300, "f_53300", 6200);
            addEvent(54000, "f_54000", 14300);
            addEvent(56000, "f_56000", 3800);
            addEvent(58400, "f_58400", 5500);
            addEvent(60300, "f_60300", 3150);
            addEvent(63000, "f_63000", 3600);
        }

        /// <summary>
        /// Each Animation gets source rectangles from the sprite sheet plus a frame sequence. The
        /// frame values here always lie between 1 and the number of rectangles added: the walk uses
        /// 5 cells played as 5,1,2,1,5,3,4,3. The dictionary index must equal the position in
        /// animationList, so animations have to be added in index order.
        /// </summary>
        private void setTRexAnimation()
        {
            int index = 0;
            gameTRex.animationDict.Add("idle", index);
            gameTRex.animationList.Add(new Animation());
            gameTRex.animationList[index].rectList.Add(new Rectangle(0, 97, 96, 96));
            gameTRex.animationList[index].frameList.Add(1);

            index = 1;
            gameTRex.animationDict.Add("walk", index);
            gameTRex.animationList.Add(new Animation());
            for (int i = 0; i < 5; i++)
            {
                gameTRex.animationList[index].rectList.Add(new Rectangle(96 * i, 0, 96, 96));
            }
            foreach (int frame in new int[] { 5, 1, 2, 1, 5, 3, 4, 3 })
            {
                gameTRex.animationList[index].frameList.Add(frame);
            }
        }

        /// <summary>
        /// Parses one screen file into the shared level lists. Sections come in a fixed order, each
        /// ended by a marker line (the first section has no header), and every x read is shifted by
        /// greatestX. The final line after SSS is this screen's width, which then grows greatestX.
        /// Switch and hook-switch indices in the file are local to it and are turned into list
        /// positions using counts taken before loading.
        /// </summary>
        private void LoadLevelFromFile(string filename)
        {
            StreamReader reader = new StreamReader(TitleContainer.OpenStream("Content/Levels/" + filename));
            string line;
            // Example: if three switches are already loaded, a line starting 01 attaches its
            // terrain to gameSwitches[4], the second switch of this file.
            int switchOffset = gameSwitches.Count;
            int hookSwitchOffset = gameHookSwitches.Count;
            //reads a 6 character x and a 3 character y starting at the given column
            Func<string, int, float, Vector2> readVector = (text, column, offsetX) =>
                new Vector2(float.Parse(text.Substring(column, 6)) + offsetX, float.Parse(text.Substring(column + 8, 3)));

            //static terrain
            Texture2D horPlatTexture = Content.Load<Texture2D>("Art/Tilesets/Forest2/Small_Horizontal_Platform");
            // Each data line uses fixed columns read by readVector: x in 6 characters from the
            // column, y in 3 characters 8 further on. For example "000640  352" at column 0 gives
            // (640 + greatestX, 352). If a marker is missing, this loop uses up the rest of the
            // file, every later section comes back empty, and the width read at the end gets no
            // line and throws.
            while ((line = reader.ReadLine()) != null && line != "SmallSquare")
                gameRectangles.Add(new SmallHorPlat(readVector(line, 0, greatestX), horPlatTexture));

            Texture2D squareTexture = Content.Load<Texture2D>("Art/Tilesets/Forest2/SmallSquare");
            while ((line = reader.ReadLine()) != null && line != "SmallVertPlat")
                gameRectangles.Add(new SmallSquare(readVector(line, 0, greatestX), squareTexture));

            Texture2D vertPlatTexture = Content.Load<Texture2D>("Art/Tilesets/Forest2/Small_Verticle_Platform");
            while ((line = reader.ReadLine()) != null && line != "Custom")
                gameRectangles.Add(new SmallVertPlat(readVector(line, 0, greatestX), vertPlatTexture));

            Texture2D customTexture = Content.Load<Texture2D>("Art/Tilesets/Forest2/Custom_Terrain_Redone_3");
            // Custom terrain and steps take a position, then a size at column 13. The size is read
            // with offset 0 because only positions shift with the screen.
            while ((line = reader.ReadLine()) != null && line != "Step")
                gameRectangles.Add(new CustomTerrain(readVector(line, 0, greatestX), readVector(line, 13, 0), customTexture));

            //steps and switches
            Texture2D stepTexture = Content.Load<Texture2D>("Art/Step");
            while ((line = reader.ReadLine()) != null && line != "Switch")
                gameSteps.Add(new Step(readVector(line, 0, greatestX), readVector(line, 13, 0), stepTexture));

            Texture2D switchTexture = Content.Load<Texture2D>("Art/Switch");
            // Switches end at the AssTerrain marker. After it come four blocks of switch-driven
            // terrain, reusing the SmallSquare, SmallVertPlat and Custom markers as separators, so
            // their order must stay exactly as written.
            while ((line = reader.ReadLine()) != null && line != "AssTerrain")
                gameSwitches.Add(new Switch(readVector(line, 0, greatestX), switchTexture));

            //terrain moved by switches
            while ((line = reader.ReadLine()) != null && line != "SmallSquare")
                gameSwitches[int.Parse(line.Substring(0, 2)) + switchOffset].terrainList.Add(
                    new MovingTerrain(readVector(line, 4, greatestX), new SmallHorPlat(readVector(line, 17, greatestX), horPlatTexture)));
            // Moving-terrain lines begin with a two-digit switch index. The vector at column 4
            // goes to MovingTerrain and the one at column 17 places the terrain piece, both
            // shifted by greatestX. Custom pieces add a size at column 30 that is not shifted.
            while ((line = reader.ReadLine()) != null && line != "SmallVertPlat")
                gameSwitches[int.Parse(line.Substring(0, 2)) + switchOffset].terrainList.Add(
                    new MovingTerrain(readVector(line, 4, greatestX), new SmallSquare(readVector(line, 17, greatestX), squareTexture)));
            while ((line = reader.ReadLine()) != null && line != "Custom")
                gameSwitches[int.Parse(line.Substring(0, 2)) + switchOffset].terrainList.Add(
                    new MovingTerrain(readVector(line, 4, greatestX), new SmallVertPlat(readVector(line, 17, greatestX), vertPlatTexture)));
            while ((line = reader.ReadLine()) != null && line != "Hooks")
                gameSwitches[int.Parse(line.Substring(0, 2)) + switchOffset].terrainList.Add(
                    new MovingTerrain(readVector(line, 4, greatestX), new CustomTerrain(readVector(line, 17, greatestX), readVector(line, 30, 0), customTexture)));

            //hooks and hook switches
            while ((line = reader.ReadLine()) != null && line != "HookSwitches")
                gameMan.gameHooks.Add(readVector(line, 0, greatestX));
            // Plain hooks were added straight to the man's hook list above. Hook switches store
            // only a position here and get their terrain from the blocks that follow, in the same
            // layout as the switch terrain.
            while ((line = reader.ReadLine()) != null && line != "AssTerrain")
                gameHookSwitches.Add(new HookSwitch(readVector(line, 0, greatestX)));

            //terrain moved by hook switches
            while ((line = reader.ReadLine()) != null && line != "SmallSquare")
                gameHookSwitches[int.Parse(line.Substring(0, 2)) + hookSwitchOffset].mTerrainList.Add(
                    new MovingTerrain(readVector(line, 4, greatestX), new SmallHorPlat(readVector(line, 17, greatestX), horPlatTexture)));
            while ((line = reader.ReadLine()) != null && line != "SmallVertPlat")
                gameHookSwitches[int.Parse(line.Substring(0, 2)) + hookSwitchOffset].mTerrainList.Add(
                    new MovingTerrain(readVector(line, 4, greatestX), new SmallSquare(readVector(line, 17, greatestX), squareTexture)));
            while ((line = reader.ReadLine()) != null && line != "Custom")
                gameHookSwitches[int.Parse(line.Substring(0, 2)) + hookSwitchOffset].mTerrainList.Add(
                    new MovingTerrain(readVector(line, 4, greatestX), new SmallVertPlat(readVector(line, 17, greatestX), vertPlatTexture)));
            while ((line = reader.ReadLine()) != null && line != "Runways")
                gameHookSwitches[int.Parse(line.Substring(0, 2)) + hookSwitchOffset].mTerrainList.Add(
                    new MovingTerrain(readVector(line, 4, greatestX), new CustomTerrain(readVector(line, 17, greatestX), readVector(line, 30, 0), customTexture)));

            //runways
            while ((line = reader.ReadLine()) != null && line != "Continues")
            {
                // Runway lines hold a position, two 3-digit values at columns 13 and 18 divided by
                // 100 ("150" becomes 1.5), and one digit at column 23 where anything but 0 means
                // true.
                double firstValue = double.Parse(line.Substring(13, 3)) / 100;
                double secondValue = double.Parse(line.Substring(18, 3)) / 100;
                bool flag = int.Parse(line.Substring(23, 1)) != 0;
                gameRunways.Add(new BirdRunway(readVector(line, 0, greatestX), firstValue, secondValue, flag));
            }

            //continue points and gates
            while ((line = reader.ReadLine()) != null && line != "WomanGates")
                gameContinuePoints.Add(new ContinuePoint(readVector(line, 0, greatestX), readVector(line, 13, greatestX)));
            // Continue points and gates have both vectors shifted by greatestX, so their second
            // vector is a world position, unlike the size vectors above. The gate section ends at
            // SSS, and the single line after it is the screen width added to greatestX.
            while ((line = reader.ReadLine()) != null && line != "SSS")
                gameWomanGates.Add(new WomanGate(readVector(line, 0, greatestX), readVector(line, 13, greatestX)));

            //width of this screen
            greatestX += float.Parse(reader.ReadLine());
            // Skip starts after the hook switches that existed before this file, so only this
            // file's hook positions are added to the man's hook list. This keeps every hook switch
            // position present in gameHooks, which HookSwitchCheck relies on when it compares
            // positions.
            reader.Close();
            foreach (HookSwitch s in gameHookSwitches.Skip(hookSwitchOffset))
            {
                gameMan.gameHooks.Add(s.mHookPos);
            }
        }

        /// <summary>
        /// Woman animation indices are: tap 0, fly 1, run 2, wallslide 3, stepUp 4, toBird 5, flap
        /// 6, toHuman 7. All cells are 48 by 48, and each animation takes its row from the y
        /// coordinate. wallslide and stepUp share the same single cell.
        /// </summary>
        private void setWomanAnimation()
        {
            int index = 0;
            gameWoman.animationDict.Add("tap", index);
            gameWoman.animationList.Add(new Animation());
            gameWoman.animationList[index].rectList.Add(new Rectangle(0, 0, 48, 48));
            gameWoman.animationList[index].rectList.Add(new Rectangle(192, 48, 48, 48));
            gameWoman.animationList[index].frameList.Add(1);
            gameWoman.animationList[index].frameList.Add(2);

            index = 1;
            gameWoman.animationDict.Add("fly", index);
            gameWoman.animationList.Add(new Animation());
            gameWoman.animationList[index].rectList.Add(new Rectangle(0, 192, 48, 48));
            gameWoman.animationList[index].frameList.Add(1);

            index = 2;
            gameWoman.animationDict.Add("run", index);
            gameWoman.animationList.Add(new Animation());
            for (int i = 0; i < 8; i++)
            {
                gameWoman.animationList[index].rectList.Add(new Rectangle(48 * i, 48, 48, 48));
            }
            for (int i = 1; i <= 8; i++)
            {
                gameWoman.animationList[index].frameList.Add(i);
            }
            gameWoman.animationList[index].timeBetweenFrames = 100;

            index = 3;
            gameWoman.animationDict.Add("wallslide", index);
            gameWoman.animationList.Add(new Animation());
            gameWoman.animationList[index].rectList.Add(new Rectangle(0, 384, 48, 48));
            gameWoman.animationList[index].frameList.Add(1);

            index = 4;
            gameWoman.animationDict.Add("stepUp", index);
            gameWoman.animationList.Add(new Animation());
            gameWoman.animationList[index].rectList.Add(new Rectangle(0, 384, 48, 48));
            gameWoman.animationList[index].frameList.Add(1);

            index = 5;
            gameWoman.animationDict.Add("toBird", index);
            gameWoman.animationList.Add(new Animation());
            // The bird transformation plays 7 cells at 75 ms per frame, about half a second in
            // total. The change back to human plays 4 cells at 100 ms per frame.
            for (int i = 0; i < 7; i++)
            {
                gameWoman.animationList[index].rectList.Add(new Rectangle(48 * i, 144, 48, 48));
            }
            for (int i = 1; i <= 7; i++)
            {
                gameWoman.animationList[index].frameList.Add(i);
            }
            gameWoman.animationList[index].timeBetweenFrames = 75;
            gameWoman.animationList[index].setForwards();

            index = 6;
            gameWoman.animationDict.Add("flap", index);
            gameWoman.animationList.Add(new Animation());
            gameWoman.animationList[index].rectList.Add(new Rectangle(0, 240, 48, 48));
            gameWoman.animationList[index].rectList.Add(new Rectangle(48, 240, 48, 48));
            gameWoman.animationList[index].frameList.Add(1);
            gameWoman.animationList[index].frameList.Add(2);
            gameWoman.animationList[index].timeBetweenFrames = 100;
            gameWoman.animationList[index].setForwards();

            index = 7;
            gameWoman.animationDict.Add("toHuman", index);
            gameWoman.animationList.Add(new Animation());
            for (int i = 0; i < 4; i++)
            {
                gameWoman.animationList[index].rectList.Add(new Rectangle(48 * i, 288, 48, 48));
            }
            for (int i = 1; i <= 4; i++)
            {
                gameWoman.animationList[index].frameList.Add(i);
            }
            gameWoman.animationList[index].timeBetweenFrames = 100;
            gameWoman.animationList[index].setForwards();
        }

        /// <summary>
        /// Man animation indices are: tap 0, wallslide 1, run 2, prepare 3, stepUp 4. The tap
        /// animation plays its 3 cells as 1,2,3,2, and prepare runs 3 cells at 50 ms per frame.
        /// </summary>
        private void setManAnimations()
        {
            int index = 0;
            gameMan.animationDict.Add("tap", 0);
            gameMan.animationList.Add(new Animation());
            for (int i = 0; i < 3; i++)
            {
                gameMan.animationList[index].rectList.Add(new Rectangle(48 * i, 143, 48, 48));
            }
            gameMan.animationList[index].frameList.Add(1);
            gameMan.animationList[index].frameList.Add(2);
            gameMan.animationList[index].frameList.Add(3);
            gameMan.animationList[index].frameList.Add(2);

            index = 1;
            gameMan.animationDict.Add("wallslide", index);
            gameMan.animationList.Add(new Animation());
            gameMan.animationList[index].rectList.Add(new Rectangle(0, 193, 48, 48));
            gameMan.animationList[index].frameList.Add(1);

            index = 2;
            gameMan.animationDict.Add("run", index);
            gameMan.animationList.Add(new Animation());
            for (int i = 0; i < 8; i++)
            {
                gameMan.animationList[index].rectList.Add(new Rectangle(48 * i, 48, 48, 48));
            }
            for (int i = 1; i <= 8; i++)
            {
                gameMan.animationList[index].frameList.Add(i);
            }
            gameMan.animationList[index].timeBetweenFrames = 100;

            index = 3;
            gameMan.animationDict.Add("prepare", index);
            gameMan.animationList.Add(new Animation());
            for (int i = 0; i < 3; i++)
            {
                gameMan.animationList[index].rectList.Add(new Rectangle(48 * i, 240, 48, 48));
            }
            for (int i = 1; i <= 3; i++)
            {
                gameMan.animationList[index].frameList.Add(i);
            }
            gameMan.animationList[index].setForwards();
            gameMan.animationList[index].timeBetweenFrames = 50;

            index = 4;
            gameMan.animationDict.Add("stepUp", index);
            gameMan.animationList.Add(new Animation());
            gameMan.animationList[index].rectList.Add(new Rectangle(0, 0, 48, 48));
            gameMan.animationList[index].frameList.Add(1);
        }

        /// <summary>
        /// Stops the song so music does not outlive the game's content.
        /// </summary>
        protected override void UnloadContent()
        {
            MediaPlayer.Stop();
        }

        /// <summary>
        /// Per-frame dispatch. It counts down the save icon, reads the keyboard and both pads,
        /// handles the global debug, exit and restart keys, then runs the handler for the current
        /// state. prevKBstate is stored last, so every handler compares against the previous
        /// frame's keys for edge detection.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            // Each pad is read with the playerIndex left from the previous frame, and the index is
            // reassigned afterwards. A newly chosen controller is therefore first read on the
            // following frame.
            if (saveIconCount > 0) saveIconCount -= gameTime.ElapsedGameTime.Milliseconds;
            kbState = Keyboard.GetState();
            gameMan.prevGPstate = gameMan.gpState;
            gameMan.gpState = GamePad.GetState(gameMan.playerIndex);
            gameWoman.prevGPstate = gameWoman.gpState;
            gameWoman.gpState = GamePad.GetState(gameWoman.playerIndex);
            gameMan.playerIndex = manPlayerIndex;
            gameWoman.playerIndex = womanPlayerIndex;
            // Vibration helpers are rebuilt once whenever gameInitialising clears the flag after
            // assigning controllers, so rumble goes to the right pads.
            if (!vibrationIndexSet)
            {
                gameMan.vibrationFX = new Vibrations(manPlayerIndex);
                gameWoman.vibrationFX = new Vibrations(womanPlayerIndex);
                vibrationIndexSet = true;
            }
            // D toggles the debug overlay in every state. It is edge-triggered, so holding the key
            // does not flicker it.
            if (kbState.IsKeyDown(Keys.D) && prevKBstate.IsKeyUp(Keys.D))
            {
                if (debugMode) debugMode = false;
                else debugMode = true;
            }
            //in play, Escape toggles the in-game menu instead
            if (Keyboard.GetState().IsKeyDown(Keys.Escape) && !((gameState == Gamestate.Playing && introVideoPlayed) || gameState == Gamestate.Boss)) this.Exit();
            // R is checked as held, not pressed, so it re-runs Initialize every frame it is down
            // and leaves the game on the title state.
            if (kbState.IsKeyDown(Keys.R)) this.Initialize();

            // These are separate if statements rather than else-if branches. A handler that
            // changes gameState lets a later branch run in the same frame; for example, starting a
            // game from the menu runs UpdateGame straight away.
            if (gameState == Gamestate.Initialising) gameInitialising(gameTime);
            if (gameState == Gamestate.Menus)
            {
                UpdateMenu(gameTime);
            }
            if (gameState == Gamestate.Playing)
            {
                UpdateGame(gameTime);
                UpdateCamera(gameTime);
            }
            if (gameState == Gamestate.Boss)
            {
                UpdateBoss(gameTime);
            }
            if (gameState == Gamestate.Cutscene)
            {
                UpdateCutscene(gameTime);
            }
            if (gameState == Gamestate.Credits)
            {
                UpdateCredits(gameTime);
            }
            prevKBstate = kbState;
            base.Update(gameTime);
        }

        #region Update Info

        #region Cutscene Info

        #region initial variables etc.

        /// <summary>
        /// The title image that gameInitialising draws and swaps once the man's controller is
        /// picked.
        /// </summary>
        Texture2D titleScreen;
        Texture2D autoSaveWarning;
        Texture2D whiteSquareTexture;
        bool drawWarning;
        bool drawTitle;
        /// <summary>
        /// cameraXpos is the world x of the screen's left edge and is subtracted from every
        /// world-space draw. The Y offset is subtracted the same way.
        /// </summary>
        float cameraXpos;
        float cameraYpos;
        /// <summary>
        /// Milliseconds spent on the autosave warning, counted up to 3000 before controller
        /// selection opens.
        /// </summary>
        long initializationTime;
        KeyboardState kbState;
        KeyboardState prevKBstate;
        SpriteFont menuFont;
        bool gameMenuMode;
        Arrow gameArrow;
        PowerBar gamePowerBar;
        PowerBar mFlapBar;
        float parameterChangeX;
        bool firstParameterChange;
        bool cleanScreen;
        bool stickSet;
        /// <summary>
        /// Milliseconds since the ending cutscene started; reset to 0 when the credits begin, which
        /// then time themselves with it.
        /// </summary>
        long cutsceneCount;
        Vector2 creditsPos;
        Texture2D creditsTexture;
        /// <summary>
        /// Milliseconds left in the intro narration, starting at 80000. Draw also uses it to scroll
        /// the intro image.
        /// </summary>
        long introCountdown;
        /// <summary>
        /// When set, the man's right stick pans the camera freely and automatic following of the
        /// woman stops.
        /// </summary>
        bool cameraLockout;
        Texture2D cameraLockoutTexture;
        PlayerIndex manPlayerIndex;
        PlayerIndex womanPlayerIndex;
        /// <summary>
        /// Number of the last screen file loaded. handleCull and ContinueFromMenu increment it
        /// before loading, and they stop loading after screen 32.
        /// </summary>
        int screenNumber;
        bool vibrationIndexSet;

        //debug
        bool debugMode;
        /// <summary>
        /// The debug fields below are overlay text that UpdateDebug rebuilds each frame and Draw
        /// prints only in debug mode.
        /// </summary>
        SpriteFont debugFont;
        string humanGravString;
        string birdGravString;
        string jumpVelString;
        string maxAstring;
        string maxVstring;
        string frictionString;
        string manAccX;
        string manVelX;
        string springString;
        string manPosString;
        string deltaString;
        string phi0string;
        string currentTimeString;
        string dThetaString;
        string swingIncrementString;
        string ropeIncrementString;
        string flapIncrementString;
        string boostIncrementString;

        //characters
        List<Character> gameCharacters;
        List<Human> gameHumans;
        Man gameMan;
        Woman gameWoman;
        TRex gameTRex;
        Muffin gameMuffin;
        Texture2D birdFaeryTexture;
        BirdFaery gameBirdFaery;
        Duck gameDuck;

        //menus
        List<MenuScreen> mainMenus;
        /// <summary>
        /// The main-menu and in-game menu cursors are separate pairs of screen index and item index
        /// into their menu lists.
        /// </summary>
        int currentMenuScreen;
        int currentMenuItem;
        int gameMenuScreen;
        int gameMenuItem;
        List<MenuScreen> gameMenus;
        Texture2D menuBackground;
        Texture2D gameMenuBox;

        //physics
        float jumpVel;
        /// <summary>
        /// Tuning values pushed into the characters every frame by UpdateCore. Nothing here clamps
        /// them, so the debug keys can drive them to zero or below.
        /// </summary>
        float humanGravity;
        float birdGravity;
        double maxA;
        double maxV;
        float friction;
        float springConstant;
        float swingIncrement;
        float ropeIncrement;
        float flapIncremement;
        float boostIncrement;

        //options
        float fxVolume;
        /// <summary>
        /// The three volumes range over 0 to 10 in whole steps. Sounds use them divided by 10, and
        /// the music volume is applied to MediaPlayer.
        /// </summary>
        float musicVolume;
        float voiceVolume;
        bool autosave;
        bool womanPrompts;
        bool manPrompts;

        //video and music
        VideoPlayer videoPlayer;
        Video introVideo;
        Video creditsVideo;
        Song menuSong;
        bool musicPlaying;
        bool videoPlaying;
        Texture2D videoTexture;
        Rectangle screen;
        bool introVideoPlayed;
        bool playCreditsVideo;
        bool creditsVideoPlaying;
        InGameMusic music;
        Texture2D introVideoScreen;

        //backgrounds and hud
        Texture2D background;
        /// <summary>
        /// Draws the background layers relative to cameraXpos. Layer textures are swapped between
        /// normal and burnt versions.
        /// </summary>
        ParallaxScroller parallaxScroller;
        Texture2D strengthBarTexture;
        Texture2D flapBarTexture;
        Texture2D flapBar2;
        Texture2D flapBar3;
        Texture2D clouds;
        Texture2D burntClouds;
        Texture2D originalClouds;
        float cloudPosX;
        Texture2D burnedForest0;
        Texture2D burnedForest1;
        Texture2D burnedForest2;
        Texture2D forest0;
        Texture2D forest1;
        Texture2D forest2;
        Texture2D cage;
        Texture2D titleScreen1;
        Texture2D titleScreen2;
        Texture2D memoryLogo;
        Texture2D menuFrame;

        //sound effects
        SoundEffect menuUpDown;
        SoundEffect menuSelect;
        SoundEffect menuBack;
        SoundEffect birdCorr;
        SoundEffect ContinuationPointFinal;
        SoundEffect grapplingHookFinal;
        SoundEffect hitCeiling;
        SoundEffect hitWall;
        SoundEffect jumping;
        SoundEffect landing;
        SoundEffect switchPressed;
        SoundEffect switchReleased;
        SoundEffect introSpeech;
        SoundEffectInstance introSpeechInstance;
        SoundEffect endingCutscene;
        SoundEffect f_boss_0;
        SoundEffect f_boss_1;
        SoundEffect f_boss_2;
        SoundEffect manScream;
        SoundEffect womanScream;
        SoundEffect trexRoar;
        SoundEffect trexMuffin;
        SoundEffect carryEnded;
        bool manFallPlaying;
        bool womanFallPlaying;

        //level
        Texture2D gameHookTexture;
        /// <summary>
        /// Shared level lists. UpdateCore hands the same list objects to the characters, and
        /// wipeData replaces them with new empty lists rather than clearing them.
        /// </summary>
        Texture2D ropeTexture;
        List<TerrainRectangle> gameRectangles;
        List<BirdRunway> gameRunways;
        List<WomanGate> gameWomanGates;
        List<ContinuePoint> gameContinuePoints;
        List<Step> gameSteps;
        List<Switch> gameSwitches;
        List<HookSwitch> gameHookSwitches;
        /// <summary>
        /// transitionCount is the millisecond delay before the next boss screen loads. bossScreen
        /// counts the muffins the T-Rex has eaten, from 0 to 3.
        /// </summary>
        long transitionCount;
        int bossScreen;
        #endregion

        #region update methods

        #region UpdateCredits
        /// <summary>
        /// Scrolls the credits image up 0.1 pixels per millisecond, which is 2000 pixels over its
        /// 20000 ms. It then reinitialises and jumps straight to Menus, skipping controller
        /// selection, because Initialize's Initialising state is overwritten at once.
        /// </summary>
        private void UpdateCredits(GameTime gameTime)
        {
            cutsceneCount += gameTime.ElapsedGameTime.Milliseconds;
            creditsPos.Y -= 0.1f * gameTime.ElapsedGameTime.Milliseconds;
            if (cutsceneCount > 20000)
            {
                this.Initialize();
                gameState = Gamestate.Menus;
            }
        }
        #endregion

        #region UpdateCutscene
        /// <summary>
        /// Plays the ending on a fixed timeline in milliseconds. The duck walks right from 10000 to
        /// 14000 at 0.15 px/ms, which is 600 pixels. From 17700 the camera and actors are pinned
        /// each frame to the second shot at x 1280, where the ending branch loaded screen0. At
        /// 30000 the credits start.
        /// </summary>
        private void UpdateCutscene(GameTime gameTime)
        {
            cutsceneCount += gameTime.ElapsedGameTime.Milliseconds;

            // The characters' full updates are not run here, so the draw rectangles are rebuilt by
            // hand. The sizes 96 and 24 match the T-Rex and duck sprite cells.
            gameMan.UpdatePosRect();
            gameWoman.UpdatePosRect();
            gameTRex.posRect = new Rectangle((int)gameTRex.pos.X, (int)gameTRex.pos.Y, 96, 96);
            gameDuck.posRect = new Rectangle((int)gameDuck.pos.X, (int)gameDuck.pos.Y, 24, 24);

            gameBirdFaery.Update(gameTime);
            gameTRex.UpdateAnimation(gameTime);
            gameMan.vibrationFX.Update(gameTime);
            gameWoman.vibrationFX.Update(gameTime);
            if (cutsceneCount > 10000 && cutsceneCount < 14000)
            {
                gameDuck.pos.X += 0.15f * gameTime.ElapsedGameTime.Milliseconds;
                gameDuck.spriteEffect = SpriteEffects.None;
                gameDuck.UpdateAnimation(gameTime);
            }

            // This runs on every frame after 17700 rather than once, so the actors stay pinned at
            // the second shot's positions.
            if (17700 < cutsceneCount)
            {
                cameraXpos = 1280;
                gameMan.pos = new Vector2(1480, 336);
                gameWoman.pos = new Vector2(1580, 336);
                gameDuck.pos = new Vector2(350, 360);
                gameTRex.pos = new Vector2(150000, 100f);//he is in space
            }
            // Resetting the counter lets UpdateCredits time itself from zero.
            if (cutsceneCount > 30000)
            {
                gameState = Gamestate.Credits;
                cutsceneCount = 0;
            }
        }
        #endregion
        #endregion

        #region Boss Methods
        #region Update Boss
        /// <summary>
        /// Runs the three boss screens. Each screen asks the players to push a muffin into the
        /// T-Rex, and each muffin eaten loads the next screen after a 3000 ms delay. After the
        /// third, the game switches to the ending cutscene. The same Escape or Start toggle as
        /// UpdateGame opens the in-game menu, which freezes the fight.
        /// </summary>
        private void UpdateBoss(GameTime gameTime)
        {
            //First a section devoted to handling the in-game menu
            if ((kbState.IsKeyDown(Keys.Escape) && prevKBstate.IsKeyUp(Keys.Escape)) || (gameMan.gpState.IsButtonDown(Buttons.Start) && gameMan.prevGPstate.IsButtonUp(Buttons.Start)))
            {
                // Escape on the keyboard or the man's Start button toggles the menu on its press
                // edge only.
                if (gameMenuMode == true)
                    gameMenuMode = false;
                else
                    gameMenuMode = true;
            }
            if (gameMenuMode == true)
                UpdateGameMenus(gameTime);

            //playing goes here
            else
            {
                //updates to boss fight lockout
                if (transitionCount > 0)
                    transitionCount -= gameTime.ElapsedGameTime.Milliseconds;
                // cleanScreen is set when play first enters Boss (with transitionCount still 0, so
                // boss0 loads at once) and by each muffin eaten (with a 3000 ms wait).
                if (cleanScreen && transitionCount <= 0)
                {
                    // After three muffins, screen0 is loaded at x 1280 on top of the current boss
                    // terrain, giving the cutscene's second shot. The forest layers and clouds
                    // return to their normal textures, and the menu theme replaces the boss music.
                    if (bossScreen == 3)
                    {
                        gameState = Gamestate.Cutscene;
                        greatestX = 1280;
                        LoadLevelFromFile("screen0.txt");
                        endingCutscene.Play(1.0f, -0.05f, 0);
                        MediaPlayer.Stop();
                        MediaPlayer.Play(menuSong);
                        gameMan.pos = new Vector2(600, 580);
                        gameWoman.pos = new Vector2(650, 580);
                        gameTRex.pos = new Vector2(200, 532f);
                        gameTRex.spriteEffect = SpriteEffects.None;
                        gameDuck.pos = new Vector2(100, 604);
                        gameDuck.spriteEffect = SpriteEffects.None;
                        gameBirdFaery.Appear(30000);
                        parallaxScroller.layerList[0].texture = forest0;
                        parallaxScroller.layerList[1].texture = forest1;
                        parallaxScroller.layerList[2].texture = forest2;
                        clouds = originalClouds;

                    }
                    else
                    {
                        // Clearing the flag first makes the boss screen load once. wipeData
                        // empties the lists and resets greatestX to 0, so the boss file below
                        // lands at the screen origin.
                        cleanScreen = false;
                        wipeData();
                        bossFightParameteres();
                    }
                    // Each boss screen replaces the faery's events with a single voice line
                    // triggered at x 50 and drops the muffin from near the top at a
                    // screen-specific x. Screens 1 and 2 also reset the T-Rex.
                    if (bossScreen == 0)
                    {
                        LoadLevelFromFile("boss0.txt");
                        gameBirdFaery.eventsList = new List<FaeryEvent>();
                        gameBirdFaery.eventsList.Add(new FaeryEvent(50, f_boss_0, 5200));
                        gameMuffin.pos = new Vector2(300, 10);
                    }
                    if (bossScreen == 1)
                    {
                        LoadLevelFromFile("boss1.txt");
                        gameTRex.Reset();
                        gameBirdFaery.eventsList = new List<FaeryEvent>();
                        gameBirdFaery.eventsList.Add(new FaeryEvent(50, f_boss_1, 2400));
                        gameMuffin.pos = new Vector2(1000, 10);
                    }
                    if (bossScreen == 2)
                    {
                        LoadLevelFromFile("boss2.txt");
                        gameTRex.Reset();
                        gameBirdFaery.eventsList = new List<FaeryEvent>();
                        gameBirdFaery.eventsList.Add(new FaeryEvent(50, f_boss_2, 1860));
                        gameMuffin.pos = new Vector2(950, 5);
                    }

                }
                // The T-Rex check runs before the players move, using the edge boxes from the
                // previous frame's update.
                CheckTRexCollision();

                UpdateCore(gameTime);
                gameTRex.Update(gameTime);
                gameDuck.Update(gameTime);

                // The roar sound plays only on the frame roar turns from false to true.
                if (gameTRex.roar == true && gameTRex.prevRoar == false)
                    trexRoar.Play(fxVolume/MUSIC_MAX, 0, 0);

                // The muffin collides with the same terrain list object the players use.
                gameMuffin.terrainRects = gameRectangles;
                MuffinPersonContact();
                gameMuffin.Update(gameTime);
                MuffinTRexCollision();
                UpdateDebug();
            }

        }
        #endregion
        #region Supporting modules update

        #region MuffinTRexCollision
        /// <summary>
        /// Moving the muffin to (2000, 2000) takes it out of the T-Rex's box so the eat cannot
        /// trigger again before the next screen repositions it. The screen counter advances and a
        /// 3000 ms pause starts before UpdateBoss loads the next screen.
        /// </summary>
        private void MuffinTRexCollision()
        {
            if (gameMuffin.box.Intersects(gameTRex.box))
            {
                gameMuffin.pos = new Vector2(2000.0f, 2000.0f);
                gameTRex.Eat();
                cleanScreen = true;
                bossScreen++;
                transitionCount = 3000;
                trexMuffin.Play(fxVolume / MUSIC_MAX, 0, 0);
            }
        }

        /// <summary>
        /// While a player holding X overlaps the muffin with any edge box, the muffin is given a
        /// speed of 0.15 away from that player. For example, a player at x 100 and a muffin at x 90
        /// gives 100 &lt; 114, so the muffin rolls right.
        /// </summary>
        private void MuffinPersonContact()
        {
            foreach(Human h in gameHumans)
            {
                foreach (BoundingBox b in h.edges)
                {
                    if (b.Intersects(gameMuffin.box))
                    {

                        if (h.gpState.IsButtonDown(Buttons.X))
                        {
                            if (h.pos.X < gameMuffin.pos.X + 24)
                            {
                                gameMuffin.vel.X = 0.15f;
                            }
                            else
                            {
                                gameMuffin.vel.X = -0.15f;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Any edge box touching the T-Rex sends that player back to a fixed start spot: the man to
        /// (130, 30), after dropping any hook, and the woman to (65, 30). These are the same spots
        /// LongFallCatchAll uses for falls in the boss fight. The two sounds differ only in pitch.
        /// </summary>
        private void CheckTRexCollision()
        {
            bool womanHit = false;
            bool manHit = false;
            Microsoft.Xna.Framework.BoundingBox tempBox;
            foreach (Microsoft.Xna.Framework.BoundingBox b in gameWoman.edges)
            {
                tempBox = b;
                if (tempBox.Intersects(gameTRex.box))
                {
                    womanHit = true;
                }
            }
            foreach (Microsoft.Xna.Framework.BoundingBox b in gameMan.edges)
            {
                tempBox = b;
                if (tempBox.Intersects(gameTRex.box))
                {
                    manHit = true;
                }
            }
            if (manHit == true)
            {
                gameMan.hookFound = false;
                gameMan.deadStop = false;
                gameMan.pos = new Vector2(130, 30);
                trexMuffin.Play(fxVolume / MUSIC_MAX, 0.1f, 0);
            }
            if (womanHit == true)
            {
                gameWoman.pos = new Vector2(65, 30);
                trexMuffin.Play(fxVolume / MUSIC_MAX, 0.2f, 0);
            }
        }
        #endregion

        #region WipeData
        /// <summary>
        /// Replaces the level lists with new empty ones and resets the camera, greatestX and player
        /// positions for a boss screen. The characters' own step, switch and hook lists are
        /// replaced too, and continue points are deactivated, so nothing from the previous screen
        /// is still referenced when UpdateCore hands out the new lists.
        /// </summary>
        private void wipeData()
        {
            gameRectangles = new List<TerrainRectangle>();
            gameRunways = new List<BirdRunway>();
            gameWomanGates = new List<WomanGate>();
            gameContinuePoints = new List<ContinuePoint>();
            gameSteps = new List<Step>();
            gameSwitches = new List<Switch>();
            gameHookSwitches = new List<HookSwitch>();
            cameraXpos = 0;
            gameMan.pos = new Vector2(500, 400);
            gameWoman.pos = new Vector2(600, 400);
            greatestX = 0;
            foreach (Human h in gameHumans)
            {
                h.stepList = new List<Step>();
                h.switchList = new List<Switch>();
                h.hookSwitchList = new List<HookSwitch>();
            }
            gameMan.currentContinuePoint.mActivated = false;
            gameWoman.currentContinuePoint.mActivated = false;
            gameMan.hookSwitchList = new List<HookSwitch>();
            gameMan.gameHooks = new List<Vector2>();
            gameMan.hookFound = false;
            gameMan.deadStop = false;
        }
        #endregion
        #endregion
        #endregion

        #region Update Camera
        /// <summary>
        /// The camera follows the woman horizontally unless lockout is on. The right sticks nudge
        /// it by hand, and Back jumps it to the active continue point. Lockout, toggled by the
        /// man's left trigger, lets his right stick pan freely at 6 pixels per frame.
        /// </summary>
        private void UpdateCamera(GameTime gameTime)
        {
            float tempCamx = cameraXpos;
            if (gameMan.gpState.IsButtonDown(Buttons.LeftTrigger) && gameMan.prevGPstate.IsButtonUp(Buttons.LeftTrigger))
            {
                if (cameraLockout) cameraLockout = false;
                else cameraLockout = true;
            }
            if (!cameraLockout)
            {
                // offset is the woman's x on screen. dis1 and dis2 are her distances from the
                // one-third line (426.7) and the two-thirds line (853.3).
                float offset = gameWoman.pos.X - cameraXpos;
                float dis1 = offset - SCREEN_WIDTH / 3f;
                float dis2 = offset - 2 * SCREEN_WIDTH / 3f;
                float woman = SCREEN_WIDTH - offset;

                // Moving left while left of the two-thirds line pulls the camera left by 5% of her
                // distance to that line: at offset 300, it moves 27.7. The 2 * SCREEN_WIDTH / 3
                // here uses integer division, giving 853.
                if (gameWoman.vel.X < 0 && offset < 2 * SCREEN_WIDTH / 3)
                {
                    cameraXpos -= (float)Math.Abs(dis2) * 0.05f;
                }
                else if (offset > SCREEN_WIDTH / 3f && !stickSet)
                {
                    // Otherwise, past the one-third line, the camera moves right by 10% of the
                    // distance: at offset 1000 that is 57.3 this frame. A manual nudge (stickSet)
                    // blocks this until she moves right again.
                    cameraXpos += (float)Math.Abs(dis1) * 0.1f;
                }
                // The camera never shows world x below 0 while it is following.
                if (cameraXpos < 0) cameraXpos = 0;

                // A stick nudge throws away this frame's automatic move by restoring the
                // start-of-frame position, then shifts 3 pixels. Each direction restores tempCamx,
                // so both sticks pushing the same way still move 3 pixels, and when they push
                // opposite ways the man's direction wins.
                float womanAmount = gameWoman.gpState.ThumbSticks.Right.X;
                float manAmount = gameMan.gpState.ThumbSticks.Right.X;
                if (womanAmount > 0)
                {
                    cameraXpos = tempCamx;
                    cameraXpos += 3.0f;
                    stickSet = true;
                }
                if (womanAmount < 0)
                {
                    cameraXpos = tempCamx;
                    cameraXpos -= 3.0f;
                    stickSet = true;
                }
                if (manAmount > 0)
                {
                    cameraXpos = tempCamx;
                    cameraXpos += 3.0f;
                    stickSet = true;
                }
                if (manAmount < 0)
                {
                    cameraXpos = tempCamx;
                    cameraXpos -= 3.0f;
                    stickSet = true;
                }
                // Moving the woman right (d-pad or left stick) gives the camera back to automatic
                // following.
                if (gameWoman.gpState.IsButtonDown(Buttons.DPadRight) || gameWoman.gpState.ThumbSticks.Left.X > 0)
                {
                    stickSet = false;
                }
                // Either player's Back press moves the camera to 100 pixels left of the man's
                // continue point, but only while that point is activated. It also allows the fall
                // screams to play again.
                if ((gameMan.gpState.IsButtonDown(Buttons.Back) && gameMan.prevGPstate.IsButtonUp(Buttons.Back))
                    || (gameWoman.gpState.IsButtonDown(Buttons.Back) && gameWoman.prevGPstate.IsButtonUp(Buttons.Back)))
                {
                    if (gameMan.currentContinuePoint.mActivated)
                    {
                        //This moves the cemera back
                        cameraXpos = gameMan.currentContinuePoint.mBox.Min.X - 100;
                        manFallPlaying = false;
                        womanFallPlaying = false;

                    }
                }
            }
            // In lockout the man's right stick pans 6 pixels per frame, and the automatic follow
            // above does not run.
            if (cameraLockout)
            {
                if (gameMan.gpState.ThumbSticks.Right.X > 0)
                {
                    cameraXpos += 6.0f;
                }
                if (gameMan.gpState.ThumbSticks.Right.X < 0)
                {
                    cameraXpos -= 6.0f;
                }
            }

        }
        #endregion
        
        #region Game Methods
        #region Update Game
        /// <summary>
        /// Main-level play. The intro runs first; until it ends, no input, physics or menu is
        /// processed. After that it handles the menu toggle, the core update, the one-time world
        /// change and the move to the boss fight.
        /// </summary>
        private void UpdateGame(GameTime gameTime)
        {
            HandleIntroVideo(gameTime);
            if (introVideoPlayed)
            {
                // Escape or the man's Start toggles the in-game menu on its press edge. While the
                // menu is open, the world does not update.
                if ((kbState.IsKeyDown(Keys.Escape) && prevKBstate.IsKeyUp(Keys.Escape)) || (gameMan.gpState.IsButtonDown(Buttons.Start) && gameMan.prevGPstate.IsButtonUp(Buttons.Start)))
                {
                    if (gameMenuMode == true)
                        gameMenuMode = false;
                    else
                        gameMenuMode = true;
                }
                if (gameMenuMode == true)
                    UpdateGameMenus(gameTime);

                //playing goes here
                else
                {
                    UpdateCore(gameTime);
                    //parameter Change
                    if (firstParameterChange == false && gameWoman.pos.X > parameterChangeX)
                    {
                        // The flag makes the burnt-forest tuning and art apply once, the first
                        // frame the woman passes parameterChangeX.
                        firstParameterChange = true;
                        changeWorldParameters();
                    }
                    float finalStuff = 66800.0f;
                    // Both players must pass x 66800. cleanScreen with a zero transitionCount
                    // makes UpdateBoss load the first boss screen on its first frame.
                    if(gameWoman.pos.X > finalStuff && gameMan.pos.X > finalStuff)
                    {
                        gameState = Gamestate.Boss;
                        cleanScreen = true;
                    }
                    UpdateDebug();
                }
            }
        }

        /// <summary>
        /// Shared per-frame step for main play and the boss fight. It pushes tuning values and
        /// level lists into both characters, so debug tweaks and parameter swaps take effect at
        /// once. It then clears per-frame contact flags, resolves switches, moves the man and then
        /// the woman, catches long falls, runs the faery and music, and culls and streams screens
        /// when both players are in a continue zone.
        /// </summary>
        private void UpdateCore(GameTime gameTime)
        {
            gameMan.jumpVel = jumpVel;
            gameMan.k = springConstant;
            gameMan.swingIncrement = swingIncrement;
            gameMan.ropeIncrement = ropeIncrement;
            gameWoman.birdGravity = birdGravity;
            gameWoman.flapIncrement = flapIncremement;
            gameWoman.gates = gameWomanGates;

            gameWoman.man = gameMan;
            gameMan.woman = gameWoman;

            gameWoman.boostIncrement = boostIncrement;

            gameWoman.continuePoints = gameContinuePoints;
            gameMan.hookSwitchList = gameHookSwitches;

            // Every frame each human gets the current limits and the shared lists. The step and
            // switch flags are cleared on the lists the human held from the previous frame, before
            // the lists are reassigned.
            foreach (Human h in gameHumans)
            {
                h.maxA = maxA;
                h.maxV = maxV;
                h.friction = friction;

                // Terrain contact flags are reset so this frame's collision checks, and the red
                // debug boxes in Draw, show only current contacts.
                foreach (TerrainRectangle t in gameRectangles)
                {
                    for (int i = 0; i < t.intersecting.Count; i++)
                    {
                        t.intersecting[i] = false;
                    }
                }
                foreach (Step s in h.stepList)
                {
                    s.active = false;
                }
                foreach (Switch s in h.switchList)
                {
                    s.intersecting = false;
                }
                h.terrainRects = gameRectangles;
                h.normalizedFXvol = fxVolume / FX_MAX;
                h.stepList = gameSteps;
                h.switchList = gameSwitches;
            }
            gameWoman.runways = gameRunways;
            // Any pair of overlapping man and woman edge boxes marks both characters as colliding.
            foreach (Microsoft.Xna.Framework.BoundingBox mE in gameMan.edges)
            {
                foreach (Microsoft.Xna.Framework.BoundingBox wE in gameWoman.edges)
                {
                    if (mE.Intersects(wE))
                    {
                        gameMan.humanCollision = true;
                        gameWoman.humanCollision = true;
                    }
                }
            }

            gameMan.ResetValues();
            gameWoman.ResetValues();

            // Switch and hook-switch terrain is moved before the characters update, so they
            // collide with this frame's positions.
            SwitchCheck();
            HookSwitchCheck();

            // The man updates before the woman, and the woman is then given the man's hook-switch
            // list, which UpdateCore set to gameHookSwitches above.
            gameMan.Update(gameTime, humanGravity);
            gameWoman.hookSwitchList = gameMan.hookSwitchList;
            gameWoman.Update(gameTime, humanGravity, birdGravity);
            // The fall check runs after both moves, so a player who fell past the limit this frame
            // is reset before drawing.
            LongFallCatchAll();

            gameHumans[0] = gameMan;
            gameHumans[1] = gameWoman;

            gameBirdFaery.Update(gameTime);
            // The woman's Y press replays the faery's last line, but only while no line is still
            // counting down.
            if (gameWoman.gpState.IsButtonDown(Buttons.Y) && gameWoman.prevGPstate.IsButtonUp(Buttons.Y))
            {
                if (gameBirdFaery.eventCountdown <= 0)
                {
                    gameBirdFaery.playLastEvent();
                }
            }
            // Faery lines trigger only while both players are above the bottom of the screen (y <
            // 720), so a player who is falling does not set one off.
            if (gameMan.pos.Y < SCREEN_HEIGHT && gameWoman.pos.Y < SCREEN_HEIGHT)
            {
                gameBirdFaery.checkForEvent(gameMan.pos.X, gameWoman.pos.X);
            }
            // Converts the 0–10 voice option to the 0–1 scale the faery uses.
            gameBirdFaery.normalizedVoiceVolume = voiceVolume / VOICE_MAX;

            music.Update();
            // Culling, streaming and saving run only when both players stand in a continue zone,
            // and never in the boss fight.
            if (gameWoman.bothInContinueZone)
            {
                if (gameState != Gamestate.Boss)
                {
                   handleCull();
                }
            }
        }

        /// <summary>
        /// Removes terrain more than 3000 pixels behind the woman, adds a fresh top-edge strip from
        /// x 0 to 70000, loads at most one new screen per call while the loaded edge is less than
        /// 5000 pixels ahead, and saves the woman's continue point if it has changed.
        /// </summary>
        private void handleCull()
        {
            float tempcull = gameWoman.pos.X - 3000;
            // i is the starting count and k the number removed, so i - k tracks the live count.
            // After a removal, q steps back so the element that shifted into slot q is tested too.
            // For example, with 5 items and slot 1 removed, k becomes 1, q goes back to 0 and then
            // up to 1, and the bound becomes 4.
            for (int i = gameRectangles.Count, k = 0, q = 0; q < i - k; q++)
            {
                if (gameRectangles[q].edges[0].Min.X < tempcull)
                {
                    k++;
                    gameRectangles.Remove(gameRectangles[q]);
                    q--;
                }
            }
            gameRectangles.Add(new CustomTerrain(new Vector2(0, -50), new Vector2(70000, 50), null));
            //load the next screen ahead of the players
            if (greatestX < gameWoman.pos.X + 5000)
            {
                // Screens are numbered one after another. Past 32 the number keeps rising but no
                // more files load.
                screenNumber++;
                string filename = "screen" + screenNumber.ToString() + ".txt";
                if (screenNumber <= 32)
                {
                    LoadLevelFromFile(filename);
                }
            }

            // saveIconCount is set before the save is tried, so the icon shows for 1000 ms even if
            // no device is ready. The saved value is the maximum corner of the continue point's
            // box; ContinueFromMenu places the players relative to it.
            if (saveContinuePoint != gameWoman.currentContinuePoint)
            {
                if (gameState != Gamestate.Boss)
                {
                    saveIconCount = 1000;
                    bool tempbool = this.saveGame((int)gameWoman.currentContinuePoint.mBox.Max.X, (int)gameWoman.currentContinuePoint.mBox.Max.Y);
                    if (tempbool)
                    {
                        saveContinuePoint = gameWoman.currentContinuePoint;
                    }
                }
            }
            

        }

        /// <summary>
        /// Screen y grows downward. Below y 800 each player's scream plays once per fall, with the
        /// man panned left and the woman panned right. Below y 7000 in main play, both players
        /// return to their continue point and the camera moves to 108 pixels left of it. In the
        /// boss fight each player who falls goes back to a fixed start spot.
        /// </summary>
        private void LongFallCatchAll()
        {
            float fall = 7000.0f;
            if (gameMan.pos.Y > 800.0f)
            {
                if (manFallPlaying == false)
                {
                    manScream.Play(fxVolume / MUSIC_MAX, 0.0f, -0.5f);
                    manFallPlaying = true;
                }
            }
            if (gameWoman.pos.Y > 800.0f)
            {
                if (womanFallPlaying == false)
                {
                    womanScream.Play(fxVolume / MUSIC_MAX, 0.5f, 0.5f);
                    womanFallPlaying = true;
                }
            }
            if (gameState == Gamestate.Playing)
            {
                // Either player falling resets both players, so they always restart together at
                // the shared point. The fall and lockout flags are cleared as part of the reset.
                if (gameMan.pos.Y > fall || gameWoman.pos.Y > fall)
                {
                    stickSet = false;
                    gameMan.ResetToContinuePoint();
                    gameWoman.ResetToContinuePoint();
                    gameMan.resetSound.Play(fxVolume / MUSIC_MAX, 0, 0);
                    cameraXpos = gameMan.currentContinuePoint.mBox.Min.X - 108;
                    manFallPlaying = false;
                    womanFallPlaying = false;
                    cameraLockout = false;
                }
            }
            if (gameState == Gamestate.Boss)
            {
                if (gameMan.pos.Y > fall)
                {
                    gameMan.pos = new Vector2(130, 30);
                }
                if (gameWoman.pos.Y > fall)
                {
                    gameWoman.pos = new Vector2(65, 30);
                }
            }
        }
        /// <summary>
        /// Each hook switch is switched off every frame. It is switched on again only if the man's
        /// current hook is exactly the switch's hook position, the right trigger is held, and he is
        /// within hookCutoffMax + 24 of the hook. The exact Vector2 equality works because both
        /// values come from the same readVector result.
        /// </summary>
        private void HookSwitchCheck()
        {
            foreach (HookSwitch s in gameMan.hookSwitchList)
            {
                s.mActivated = false;
                if (s.mHookPos == gameMan.gameHooks[gameMan.currentHookIndex])
                {
                    if (gameMan.gpState.IsButtonDown(Buttons.RightTrigger))
                    {
                        if (Math.Abs(Vector2.Distance(gameMan.pos, gameMan.gameHooks[gameMan.currentHookIndex])) < gameMan.hookCutoffMax + 24)
                        {
                            s.mActivated = true;
                        }
                    }
                }

                // While the switch is active, its terrain heads toward its end position; otherwise
                // it heads back. The switch's Update then moves the terrain.
                foreach (MovingTerrain terrain in s.mTerrainList)
                {
                    if (s.mActivated) terrain.GoTowardsEndPos = true;
                    else terrain.GoTowardsEndPos = false;
                }
                s.Update();
            }
        }
        /// <summary>
        /// After UpdateCore, both humans' terrainRects are the same object as gameRectangles, so
        /// this removal changes the shared level list itself.
        /// </summary>
        private void RemoveMovingTerrainFromHumans()
        {
            foreach(Switch s in gameSwitches)
            {
                for(int i=0;i<s.terrainList.Count;i++)
                {
                    gameMan.terrainRects.Remove(s.terrainList[i].t);
                    gameWoman.terrainRects.Remove(s.terrainList[i].t);
                }
            }
        }
        /// <summary>
        /// Adds each switch's terrain piece to both humans' terrain lists. Because both lists are
        /// the shared gameRectangles, each piece is added twice when both references point at it.
        /// </summary>
        private void AddMovingTerrainToHumans()
        {
            foreach (Switch s in gameSwitches)
            {
                for (int i = 0; i < s.terrainList.Count; i++)
                {
                    gameMan.terrainRects.Add(s.terrainList[i].t);
                    gameWoman.terrainRects.Add(s.terrainList[i].t);
                }
            }
        }

        /// <summary>
        /// A switch has two heights. An unpressed switch is tested against its full box and a
        /// pressed one against its half box, using each human's third edge box. On contact the
        /// human is stopped and placed on the half height: for example, rectHalf.Y 600 puts pos.Y
        /// at 553. A switch that no human touched this frame is released.
        /// </summary>
        private void SwitchCheck()
        {
            Switch tempSwitch;
            foreach (Human h in gameHumans)
            {
                foreach (Switch s in gameSwitches)
                {
                    tempSwitch = s;
                    // Humans are checked one after another. If the man is off a switch, it is
                    // released, and the woman touching it then presses it again from the full box,
                    // so either player can hold it down.
                    if (!tempSwitch.pressed)
                    {
                        if (h.edges[2].Intersects(tempSwitch.boxFull))
                        {
                            tempSwitch.pressed = true;
                            tempSwitch.intersecting = true;
                            h.vel.Y = 0.0f;
                            h.pos.Y = tempSwitch.rectHalf.Y - 47;
                            h.groundContact = true;
                        }
                    }
                    if (tempSwitch.pressed)
                    {
                        if (h.edges[2].Intersects(tempSwitch.boxHalf))
                        {
                            tempSwitch.pressed = true;
                            tempSwitch.intersecting = true;
                            h.vel.Y = 0.0f;
                            h.pos.Y = tempSwitch.rectHalf.Y - 47;
                            h.groundContact = true;
                        }
                    }
                    // The intersecting flag was cleared for all switches in UpdateCore, because
                    // both humans' switch lists are gameSwitches. At this point it only records
                    // contact made in this loop.
                    if (!tempSwitch.intersecting)
                    {
                        tempSwitch.pressed = false;
                    }
                }

            }
            // Once both players are processed, each switch's pressed state drives its terrain
            // toward or away from its end position, and the switch then updates.
            foreach (Switch s in gameSwitches)
            {
                tempSwitch = s;
                foreach (MovingTerrain terrain in tempSwitch.terrainList)
                {
                    if (tempSwitch.pressed) terrain.GoTowardsEndPos = true;
                    else terrain.GoTowardsEndPos = false;
                }
                tempSwitch.Update();
            }
        }

        #endregion

        #region Update Debug
        /// <summary>
        /// Keyboard tuning keys, each a one-step change on the key's press edge. They work during
        /// play whether or not the overlay is shown. The overlay strings are rebuilt afterwards so
        /// they show the new values, and V and C step the continue point forward and back.
        /// </summary>
        private void UpdateDebug()
        {
            if (kbState.IsKeyDown(Keys.O) && prevKBstate.IsKeyUp(Keys.O)) humanGravity -= 0.0001f;
            if (kbState.IsKeyDown(Keys.P) && prevKBstate.IsKeyUp(Keys.P)) humanGravity += 0.0001f;
            if (kbState.IsKeyDown(Keys.OemOpenBrackets) && prevKBstate.IsKeyUp(Keys.OemOpenBrackets)) jumpVel -= 0.1f;
            if (kbState.IsKeyDown(Keys.OemCloseBrackets) && prevKBstate.IsKeyUp(Keys.OemCloseBrackets)) jumpVel += 0.1f;
            if (kbState.IsKeyDown(Keys.U) && prevKBstate.IsKeyUp(Keys.U)) maxA -= 0.001f;
            if (kbState.IsKeyDown(Keys.I) && prevKBstate.IsKeyUp(Keys.I)) maxA += 0.001f;
            if (kbState.IsKeyDown(Keys.K) && prevKBstate.IsKeyUp(Keys.K)) maxV -= 0.01f;
            if (kbState.IsKeyDown(Keys.L) && prevKBstate.IsKeyUp(Keys.L)) maxV += 0.01f;
            if (kbState.IsKeyDown(Keys.T) && prevKBstate.IsKeyUp(Keys.T)) friction -= 0.01f;
            if (kbState.IsKeyDown(Keys.Y) && prevKBstate.IsKeyUp(Keys.Y)) friction += 0.01f;
            if (kbState.IsKeyDown(Keys.H) && prevKBstate.IsKeyUp(Keys.H)) springConstant -= 0.00001f;
            if (kbState.IsKeyDown(Keys.J) && prevKBstate.IsKeyUp(Keys.J)) springConstant += 0.00001f;
            if (kbState.IsKeyDown(Keys.F) && prevKBstate.IsKeyUp(Keys.F)) swingIncrement -= 0.001f;
            if (kbState.IsKeyDown(Keys.G) && prevKBstate.IsKeyUp(Keys.G)) swingIncrement += 0.001f;
            if (kbState.IsKeyDown(Keys.N) && prevKBstate.IsKeyUp(Keys.N)) ropeIncrement -= 0.1f;
            if (kbState.IsKeyDown(Keys.M) && prevKBstate.IsKeyUp(Keys.M)) ropeIncrement += 0.1f;
            if (kbState.IsKeyDown(Keys.W) && prevKBstate.IsKeyUp(Keys.W)) birdGravity -= 0.0001f;
            if (kbState.IsKeyDown(Keys.E) && prevKBstate.IsKeyUp(Keys.E)) birdGravity += 0.0001f;
            if (kbState.IsKeyDown(Keys.A) && prevKBstate.IsKeyUp(Keys.A)) flapIncremement -= 0.01f;
            if (kbState.IsKeyDown(Keys.S) && prevKBstate.IsKeyUp(Keys.S)) flapIncremement += 0.01f;
            if (kbState.IsKeyDown(Keys.Z) && prevKBstate.IsKeyUp(Keys.Z)) boostIncrement -= 0.01f;
            if (kbState.IsKeyDown(Keys.X) && prevKBstate.IsKeyUp(Keys.X)) boostIncrement += 0.01f;

            // The padding spaces line up the values in a column in the debug font.
            humanGravString = "Human Gravity:      " + humanGravity.ToString();
            jumpVelString = "Jump Vel:           " + jumpVel.ToString();
            maxAstring = "Max Acc:            " + maxA.ToString();
            maxVstring = "Max Vel:            " + maxV.ToString();
            frictionString = "Friction:           " + friction.ToString();
            manAccX = "Man Acceleration X: " + gameMan.acc.X;
            manVelX = "Man Velocity X:     " + gameMan.vel.X;
            manPosString = "Man Position X:     " + gameMan.pos.X.ToString();
            springString = "Spring Constant:    " + gameMan.k.ToString();
            deltaString = "Delta :             " + gameMan.delta.ToString(); ;
            phi0string = "Phi_0 :             " + gameMan.phi_0.ToString();
            currentTimeString = "CurrentTime :       " + gameMan.currentTime.ToString();
            dThetaString = "dTheta :            " + gameMan.dTheta.ToString();
            swingIncrementString = "Swing Increment :  " + swingIncrement.ToString();
            ropeIncrementString = "Rope Increment :   " + ropeIncrement.ToString();
            birdGravString = "Bird Gravity :      " + birdGravity.ToString();
            flapIncrementString = "Flap Increment :    " + gameWoman.flapIncrement.ToString();
            boostIncrementString = "Boost Increment:    " + gameWoman.boostIncrement.ToString();

            if (kbState.IsKeyDown(Keys.V) && prevKBstate.IsKeyUp(Keys.V))
                advanceCpoint(true);

            if (kbState.IsKeyDown(Keys.C) && prevKBstate.IsKeyUp(Keys.C))
                advanceCpoint(false);
        }
        #endregion
        #region DebugStuff

        /// <summary>
        /// Finds the man's continue point in gameContinuePoints by reference, moves both players to
        /// the next or previous point, and resets them there. If the point is not in the list, the
        /// index stays 0, so forward goes to point 1 and back does nothing. Voice lines triggering
        /// more than 200 pixels before the new point are marked played: for a point at x 5000, a
        /// line at 4700 is skipped and one at 4800 is not.
        /// </summary>
        private void advanceCpoint(bool advance)
        {
            ContinuePoint tempPoint = gameMan.currentContinuePoint;
            int counter = 0;
            int index=0;
            foreach(ContinuePoint c in gameContinuePoints)
            {
                if(tempPoint == c){
                    index = counter;
                    break;
                }
                counter++;
            }
            if (advance)
            {
                if (index < gameContinuePoints.Count-1)
                {
                    gameMan.currentContinuePoint = gameContinuePoints[index+1];
                    gameWoman.currentContinuePoint = gameContinuePoints[index+1];
                    gameMan.ResetToContinuePoint();
                    gameWoman.ResetToContinuePoint();
                }
            }
            else
            {
                if (index > 0)
                {
                    gameMan.currentContinuePoint = gameContinuePoints[index-1];
                    gameWoman.currentContinuePoint = gameContinuePoints[index-1];
                    gameMan.ResetToContinuePoint();
                    gameWoman.ResetToContinuePoint();
                    
                }
            }
            foreach(FaeryEvent f in gameBirdFaery.eventsList)
            {
                if (f.triggerX + 200 < gameMan.currentContinuePoint.mBox.Min.X)
                {
                    f.played = true;
                }
            }
        }

        #endregion
        #region Update Menu
        #region Update Main Menus
        /// <summary>
        /// In-game menu, driven by the keyboard and the man's pad only. Up, down and the left stick
        /// move the cursor, A or Enter selects, left and right change options, and B or Backspace
        /// goes back. The stick counts as one press only when its previous value was exactly 0, so
        /// holding it does not repeat. The move sound drops 0.1 in pitch per item index.
        /// </summary>
        private void UpdateGameMenus(GameTime gameTime)
        {
            // The current item is marked selected every frame, so Draw highlights it. Each cursor
            // move clears the old item first.
            gameMenus[gameMenuScreen].items[gameMenuItem].selected = true;
            if ((kbState.IsKeyDown(Keys.Down) && prevKBstate.IsKeyUp(Keys.Down)) ||
                (gameMan.gpState.IsButtonDown(Buttons.DPadDown) && gameMan.prevGPstate.IsButtonUp(Buttons.DPadDown)) ||
                ((gameMan.gpState.ThumbSticks.Left.Y < 0) && gameMan.prevGPstate.ThumbSticks.Left.Y == 0))
            {
                if (gameMenuItem < gameMenus[gameMenuScreen].items.Count - 1)
                {
                    gameMenus[gameMenuScreen].items[gameMenuItem].selected = false;
                    gameMenuItem++;
                    menuUpDown.Play(fxVolume / 10.0f, -0.1f * gameMenuItem, 0);
                }
            }
            if ((kbState.IsKeyDown(Keys.Up) && prevKBstate.IsKeyUp(Keys.Up)) || (gameMan.gpState.IsButtonDown(Buttons.DPadUp) && gameMan.prevGPstate.IsButtonUp(Buttons.DPadUp)) ||
                ((gameMan.gpState.ThumbSticks.Left.Y > 0) && gameMan.prevGPstate.ThumbSticks.Left.Y == 0))
            {
                if (gameMenuItem > 0)
                {
                    gameMenus[gameMenuScreen].items[gameMenuItem].selected = false;
                    gameMenuItem--;
                    menuUpDown.Play(fxVolume / 10.0f, -0.1f * gameMenuItem, 0);
                }
            }
            if ((kbState.IsKeyDown(Keys.Enter) && prevKBstate.IsKeyUp(Keys.Enter)) ||
                (gameMan.gpState.IsButtonDown(Buttons.A) && gameMan.prevGPstate.IsButtonUp(Buttons.A)))
            {
                if (gameMenuScreen == 0)
                {
                    if (gameMenuItem == 0)
                    {
                        gameMenuMode = false;
                        menuSelect.Play(fxVolume / 10.0f, 0, 0);
                    }
                    if (gameMenuItem == 1)
                    {
                        gameMenus[gameMenuScreen].items[gameMenuItem].selected = false;
                        gameMenuScreen = 1;
                        gameMenuItem = 0;
                        menuSelect.Play(fxVolume / 10.0f, 0, 0);
                    }
                    // Exit to main menu reinitialises everything and then overrides the
                    // Initialising state with Menus. Controller selection is skipped, and the
                    // assigned pads and oneDone stay as they are.
                    if (gameMenuItem == 2)
                    {
                        gameMenus[gameMenuScreen].items[gameMenuItem].selected = false;
                        gameMenuMode = false;
                        introVideoPlayed = false;
                        menuSelect.Play(fxVolume / 10.0f, 0, 0);
                        this.Initialize();
                        gameState = Gamestate.Menus;
                    }
                }
                if (gameMenuScreen == 1)
                {
                    if (gameMenuItem == 5)
                    {
                        gameMenus[gameMenuScreen].items[gameMenuItem].selected = false;
                        gameMenuScreen = 0;
                        gameMenuItem = 0;
                        menuSelect.Play(fxVolume / 10.0f, 0, 0);
                    }
                }

            }
            // On the options screen, left and right step the volumes by 1 within 0 to 10 and
            // toggle each player's vibration. The music volume is written to MediaPlayer every
            // frame while this screen is open.
            if (gameMenuScreen == 1)
            {
                if ((kbState.IsKeyDown(Keys.Left) && prevKBstate.IsKeyUp(Keys.Left)) || (gameMan.gpState.IsButtonDown(Buttons.DPadLeft) && gameMan.prevGPstate.IsButtonUp(Buttons.DPadLeft)) ||
                    (gameMan.gpState.ThumbSticks.Left.X < 0) && gameMan.prevGPstate.ThumbSticks.Left.X == 0)
                {
                    if (gameMenuItem == 0)
                    {
                        if (fxVolume > 0) fxVolume -= 1;
                        menuUpDown.Play(fxVolume / 10.0f, 0, 0);
                    }
                    if (gameMenuItem == 1)
                    {
                        if (musicVolume > 0) musicVolume -= 1;
                    }
                    if (gameMenuItem == 2)
                    {
                        if (voiceVolume > 0) voiceVolume -= 1;
                    }
                    if (gameMenuItem == 3)
                    {
                        if (gameMan.vibrationFX.Active) gameMan.vibrationFX.Active = false;
                        else gameMan.vibrationFX.Active = true;
                        menuUpDown.Play(fxVolume / 10.0f, -0.1f * currentMenuItem, 0);
                    }
                    if (gameMenuItem == 4)
                    {
                        if (gameWoman.vibrationFX.Active) gameWoman.vibrationFX.Active = false;
                        else gameWoman.vibrationFX.Active = true;
                        menuUpDown.Play(fxVolume / 10.0f, -0.1f * currentMenuItem, 0);
                    }
                }
                if ((kbState.IsKeyDown(Keys.Right) && prevKBstate.IsKeyUp(Keys.Right)) || (gameMan.gpState.IsButtonDown(Buttons.DPadRight) && gameMan.prevGPstate.IsButtonUp(Buttons.DPadRight))||
                    (gameMan.gpState.ThumbSticks.Left.X > 0) && gameMan.prevGPstate.ThumbSticks.Left.X == 0)
                {
                    if (gameMenuItem == 0)
                    {
                        if (fxVolume < 10) fxVolume += 1;
                        menuUpDown.Play(fxVolume / 10.0f, 0, 0);
                    }
                    if (gameMenuItem == 1)
                    {
                        if (musicVolume < 10) musicVolume += 1;
                    }
                    if (gameMenuItem == 2)
                    {
                        if (voiceVolume < 10) voiceVolume += 1;
                    }
                    if (gameMenuItem == 3)
                    {
                        if (gameMan.vibrationFX.Active) gameMan.vibrationFX.Active = false;
                        else gameMan.vibrationFX.Active = true;
                        menuUpDown.Play(fxVolume / 10.0f, -0.1f * currentMenuItem, 0);
                    }
                    if (gameMenuItem == 4)
                    {
                        if (gameWoman.vibrationFX.Active) gameWoman.vibrationFX.Active = false;
                        else gameWoman.vibrationFX.Active = true;
                        menuUpDown.Play(fxVolume / 10.0f, -0.1f * currentMenuItem, 0);
                    }
                }
                MediaPlayer.Volume = musicVolume / 10.0f;

            }
            // Going back returns to the screen's backUpMenu and resets the cursor to its first
            // item.
            if ((kbState.IsKeyDown(Keys.Back) && prevKBstate.IsKeyUp(Keys.Back)) || (gameMan.gpState.IsButtonDown(Buttons.B) && gameMan.prevGPstate.IsButtonUp(Buttons.B)))
            {
                gameMenus[gameMenuScreen].items[gameMenuItem].selected = false;
                gameMenuScreen = gameMenus[gameMenuScreen].backUpMenu;
                gameMenuItem = 0;
                menuBack.Play(fxVolume / 10.0f, 0, 0);
            }

        }

        /// <summary>
        /// On the first call after the intro flag is cleared, starts the narration and an 80000 ms
        /// countdown. The intro ends when the countdown runs out or while the man holds B. Setting
        /// introVideoPlayed prevents a restart until the game returns to the main menu.
        /// </summary>
        private void HandleIntroVideo(GameTime gameTime)
        {
            if (videoPlaying == false && introVideoPlayed == false)
            {
                videoPlaying = true;
                introSpeechInstance.Play();
                introCountdown = 80000;
            }
            if (introCountdown > 0)
            {
                introCountdown -= gameTime.ElapsedGameTime.Milliseconds;
            }
            if (introCountdown <= 0 || gameMan.gpState.IsButtonDown(Buttons.B))
            {
                introSpeechInstance.Stop();
                videoPlaying = false;
                introVideoPlayed = true;
                videoTexture = null;
            }
        }
        /// <summary>
        /// Main-menu handler. It performs the save-file check once per Initialize, starts the menu
        /// theme once, and then handles cursor movement, selection, back and option changes with
        /// the same edge rules as the in-game menu.
        /// </summary>
        private void UpdateMenu(GameTime gameTime)
        {
            // Outside trial mode, the first two labels are rewritten every frame, which replaces
            // the trial labels if a trial is upgraded while the menu is open.
            if (!Guide.IsTrialMode)
            {
                mainMenus[0].items[0].optionText = "Continue";
                mainMenus[0].items[1].optionText = "Start Main Game";
            }
            gameMan.vibrationFX.Update(gameTime);
            gameWoman.vibrationFX.Update(gameTime);
            // The check waits until the chosen device is ready. If a save exists, Continue is
            // enabled; if not, the cursor moves to Start. Either way the check is done and music
            // volume goes back to 9.
            if (!saveFileCheck)
            {
                if (saveDevice != null && saveDevice.IsReady)
                {
                    if (saveDevice.FileExists(containerName, saveFileName))
                    {
                        mainMenus[0].items[0].Available = true;
                    }
                    else
                    {
                        currentMenuItem = 1;
                    }
                    saveFileCheck = true;
                    musicVolume = 9.0f;
                }

                // Until the check finishes, item 0 is unhighlighted each frame. The selection set
                // just after still marks the current cursor item.
                mainMenus[0].items[0].selected = false;
            }
            if (musicPlaying == false)
            {
                musicPlaying = true;
                MediaPlayer.Play(menuSong);
            }
            mainMenus[currentMenuScreen].items[currentMenuItem].selected = true;
            if ((kbState.IsKeyDown(Keys.Up) && prevKBstate.IsKeyUp(Keys.Up)) || (gameMan.gpState.IsButtonDown(Buttons.DPadUp)
                && gameMan.prevGPstate.IsButtonUp(Buttons.DPadUp)) ||
                ((gameMan.gpState.ThumbSticks.Left.Y > 0) && gameMan.prevGPstate.ThumbSticks.Left.Y == 0))
            {
                if (currentMenuItem > 0)
                {
                    mainMenus[currentMenuScreen].items[currentMenuItem].selected = false;
                    currentMenuItem--;
                    menuUpDown.Play(fxVolume / 10.0f, -0.1f * currentMenuItem, 0);
                }
            }
            if ((kbState.IsKeyDown(Keys.Down) && prevKBstate.IsKeyUp(Keys.Down)) || (gameMan.gpState.IsButtonDown(Buttons.DPadDown) 
                && gameMan.prevGPstate.IsButtonUp(Buttons.DPadDown))||
                ((gameMan.gpState.ThumbSticks.Left.Y < 0) && gameMan.prevGPstate.ThumbSticks.Left.Y == 0))
            {
                if (currentMenuItem < mainMenus[currentMenuScreen].items.Count - 1)
                {
                    mainMenus[currentMenuScreen].items[currentMenuItem].selected = false;
                    currentMenuItem++;
                    menuUpDown.Play(fxVolume / 10.0f, -0.1f * currentMenuItem, 0);
                }
            }
            // A or Enter acts on the current item. On the main screen, the order is 0 continue or
            // buy, 1 start, 2 options, 3 credits, 4 exit. On the options screen, only item 5
            // (Back) acts; it returns to the main screen with the cursor on Credits.
            if ((kbState.IsKeyDown(Keys.Enter) && prevKBstate.IsKeyUp(Keys.Enter)) || (gameMan.gpState.IsButtonDown(Buttons.A)
                && gameMan.prevGPstate.IsButtonUp(Buttons.A)))
            {
                mainMenus[currentMenuScreen].items[currentMenuItem].selected = false;
                if (currentMenuScreen == 0)
                {
                    if (currentMenuItem == 0)
                    {
                        // In trial mode, item 0 opens the marketplace when the man's signed-in
                        // profile may purchase; otherwise it shows a message box saying purchasing
                        // is not allowed.
                        if (Guide.IsTrialMode)
                        {
                            if (CanPurchaseContent(gameMan.playerIndex))
                            {
                                Guide.ShowMarketplace(gameMan.playerIndex);
                            }
                            else{
                                List<string> optionList = new List<string>(){"OK"};
                                IEnumerable<string> options = optionList;
                                Guide.BeginShowMessageBox(gameMan.playerIndex, "Cannot Purchase", 
                                "I'm sorry your account does not "+
                                "have the privilege to buy content.\n"+
                                " Please login with an "+
                                "XBox Live enabled account", options, 0, 
                                MessageBoxIcon.Alert, null, null);
                            }
                        }
                        else
                        {
                            ContinueFromMenu();
                        }
                    }
                    // Starting play stops the menu theme and clears musicPlaying, so the theme
                    // restarts the next time the menu runs. UpdateGame then begins the intro.
                    if (currentMenuItem == 1)
                    {
                        gameState = Gamestate.Playing;
                        MediaPlayer.Stop();
                        musicPlaying = false;
                        menuSelect.Play(fxVolume / 10.0f, -0.1f * currentMenuItem, 0);
                    }
                    if (currentMenuItem == 2)
                    {
                        currentMenuScreen = 1;
                        currentMenuItem = 0;
                        menuSelect.Play(fxVolume / 10.0f, -0.1f * currentMenuItem, 0);
                    }
                    // Credits starts with cutsceneCount at 0 from Initialize, so the full 20000 ms
                    // scroll plays.
                    if (currentMenuItem == 3)
                    {
                        gameState = Gamestate.Credits;
                    }
                    if (currentMenuItem == 4)
                    {
                        this.Exit();
                    }
                }
                if (currentMenuScreen == 1)
                {
                    if (currentMenuItem == 5)
                    {
                        currentMenuScreen = 0;
                        currentMenuItem = 3;
                        menuBack.Play(fxVolume / 10.0f, -0.1f * currentMenuItem, 0);
                    }
                }
            }

            if (playCreditsVideo)
            {
                if (creditsVideoPlaying == false && videoPlayer.State == MediaState.Stopped)
                {
                    videoTexture = null;
                    creditsVideoPlaying = true;
                    videoPlayer.Play(creditsVideo);
                    MediaPlayer.Pause();
                }
                if (!(videoPlayer.State == MediaState.Stopped))
                {
                    videoTexture = videoPlayer.GetTexture();
                }
                if ((creditsVideoPlaying == true && videoPlayer.State == MediaState.Stopped) || 
                    (kbState.IsKeyDown(Keys.Space) && prevKBstate.IsKeyUp(Keys.Space)) ||
                ((gameMan.gpState.IsButtonDown(Buttons.B) && gameMan.prevGPstate.IsButtonUp(Buttons.B))))
                {
                    creditsVideoPlaying = false;
                    playCreditsVideo = false;
                    videoTexture = null;
                    videoPlayer.Stop();
                    MediaPlayer.Resume();
                }
            }
            // B or Backspace returns to the current screen's backUpMenu with the cursor at its
            // first item.
            if ((kbState.IsKeyDown(Keys.Back) && prevKBstate.IsKeyUp(Keys.Back)) || (gameMan.gpState.IsButtonDown(Buttons.B)
                && gameMan.prevGPstate.IsButtonUp(Buttons.B)))
            {
                mainMenus[currentMenuScreen].items[currentMenuItem].selected = false;
                currentMenuScreen = mainMenus[currentMenuScreen].backUpMenu;
                currentMenuItem = 0;
                menuBack.Play(fxVolume / 10.0f, -0.1f * currentMenuItem, 0);
            }
            // Changes to the options use the same steps and limits as the in-game options, and the
            // music volume is applied every frame while this screen is shown.
            if (currentMenuScreen == 1)
            {
                if ((kbState.IsKeyDown(Keys.Left) && prevKBstate.IsKeyUp(Keys.Left)) || (gameMan.gpState.IsButtonDown(Buttons.DPadLeft) && gameMan.prevGPstate.IsButtonUp(Buttons.DPadLeft)) ||
                    (gameMan.gpState.ThumbSticks.Left.X < 0) && gameMan.prevGPstate.ThumbSticks.Left.X == 0)
                {
                    if (currentMenuItem == 0)
                    {
                        if (fxVolume > 0) fxVolume -= 1;
                        menuUpDown.Play(fxVolume / 10.0f, -0.1f * currentMenuItem, 0);
                    }
                    if (currentMenuItem == 1)
                    {
                        if (musicVolume > 0) musicVolume -= 1;
                    }
                    if (currentMenuItem == 2)
                    {
                        if (voiceVolume > 0) voiceVolume -= 1;
                    }
                    if (currentMenuItem == 3)
                    {
                        if (gameMan.vibrationFX.Active) gameMan.vibrationFX.Active = false;
                        else gameMan.vibrationFX.Active = true;
                        menuUpDown.Play(fxVolume / 10.0f, -0.1f * currentMenuItem, 0);
                    }
                    if (currentMenuItem == 4)
                    {
                        if (gameWoman.vibrationFX.Active) gameWoman.vibrationFX.Active = false;
                        else gameWoman.vibrationFX.Active = true;
                        menuUpDown.Play(fxVolume / 10.0f, -0.1f * currentMenuItem, 0);
                    }
                }
                if ((kbState.IsKeyDown(Keys.Right) && prevKBstate.IsKeyUp(Keys.Right)) || (gameMan.gpState.IsButtonDown(Buttons.DPadRight) && gameMan.prevGPstate.IsButtonUp(Buttons.DPadRight)) ||
                    (gameMan.gpState.ThumbSticks.Left.X > 0) && gameMan.prevGPstate.ThumbSticks.Left.X == 0)
                {
                    if (currentMenuItem == 0)
                    {
                        if (fxVolume < 10) fxVolume += 1;
                        menuUpDown.Play(fxVolume / 10.0f, -0.1f * currentMenuItem, 0);
                    }
                    if (currentMenuItem == 1)
                    {
                        if (musicVolume < 10) musicVolume += 1;
                    }
                    if (currentMenuItem == 2)
                    {
                        if (voiceVolume < 10) voiceVolume += 1;
                    }
                    if (currentMenuItem == 3)
                    {
                        if (gameMan.vibrationFX.Active) gameMan.vibrationFX.Active = false;
                        else gameMan.vibrationFX.Active = true;
                        menuUpDown.Play(fxVolume / 10.0f, -0.1f * currentMenuItem, 0);
                    }
                    if (currentMenuItem == 4)
                    {
                        if (gameWoman.vibrationFX.Active) gameWoman.vibrationFX.Active = false;
                        else gameWoman.vibrationFX.Active = true;
                        menuUpDown.Play(fxVolume / 10.0f, -0.1f * currentMenuItem, 0);
                    }
                }
                MediaPlayer.Volume = musicVolume / 10.0f;
            }

        }

        /// <summary>
        /// Up to four passes. While nothing is loaded, each pass calls loadGame; once loadedIn is
        /// true, the pass after it restores the game and stops the loop. If no save exists,
        /// loadedIn never becomes true and the menu stays as it is.
        /// </summary>
        private void ContinueFromMenu()
        {
            if (!Guide.IsTrialMode)
            {
                for (int i = 1; i < 5; i++)
                {
                    if (!loadedIn)
                    {
                        loadGame();
                    }
                    else
                    {
                        introVideoPlayed = true;
                        // Screens are loaded past the start screens until the loaded edge reaches
                        // the saved x, or screen 32 is passed. This places the saved point inside
                        // loaded terrain.
                        while (loadedInX > greatestX)
                        {
                            screenNumber++;
                            string filename = "screen" + screenNumber.ToString() + ".txt";
                            if (screenNumber <= 32)
                            {
                                LoadLevelFromFile(filename);
                            }
                            else break;
                        }
                        // Voice lines within 200 pixels ahead of the saved x or behind it are
                        // marked played: for a saved x of 5300, the line at 5400 is skipped and
                        // the one at 6000 is not.
                        foreach (FaeryEvent f in gameBirdFaery.eventsList)
                        {
                            if (f.triggerX - 200 < loadedInX)
                            {
                                f.played = true;
                            }
                        }
                        // The saved value is the maximum corner of the continue point's box. The
                        // man appears 90 pixels left of it and the woman 50 pixels left, both 50
                        // pixels above it.
                        gameMan.pos = new Vector2(loadedInX - 90, loadedInY - 50);
                        gameWoman.pos = new Vector2(loadedInX - 50, loadedInY - 50);
                        gameState = Gamestate.Playing;
                        break;
                    }
                }
            }
        }
        #endregion
        #region Initialise Game Method
        /// <summary>
        /// Title sequence. The autosave warning shows for the first 3000 ms of accumulated frame
        /// time. After that, the first connected pad (checked One to Four) whose Start is held
        /// becomes the man. A later Start on any other connected pad becomes the woman, opens the
        /// menus, asks for a save device and rebuilds vibration.
        /// </summary>
        private void gameInitialising(GameTime gameTime)
        {
            // The title image is drawn straight from the update pass, in its own sprite batch
            // separate from Draw's.
            spriteBatch.Begin();
            spriteBatch.Draw(titleScreen, Vector2.Zero, Color.White);
            spriteBatch.End();
            if (initializationTime < 3000)
            {
                initializationTime += gameTime.ElapsedGameTime.Milliseconds;
                drawWarning = true;
            }
            else
            {
                drawWarning = false;
                drawTitle = true;
                // Only one pad can claim the man per frame, because each later check also requires
                // oneDone to be false.
                if (!oneDone)
                {
                    if (GamePad.GetState(PlayerIndex.One).IsConnected)
                    {
                        if (GamePad.GetState(PlayerIndex.One).IsButtonDown(Buttons.Start))
                        {
                            manPlayerIndex = PlayerIndex.One;
                            oneDone = true;
                            titleScreen = titleScreen2;
                            menuSelect.Play();
                        }
                    }
                    if (GamePad.GetState(PlayerIndex.Two).IsConnected && oneDone == false)
                    {
                        if (GamePad.GetState(PlayerIndex.Two).IsButtonDown(Buttons.Start))
                        {
                            manPlayerIndex = PlayerIndex.Two;
                            oneDone = true;
                            titleScreen = titleScreen2;
                            menuSelect.Play();
                        }
                    }
                    if (GamePad.GetState(PlayerIndex.Three).IsConnected && oneDone == false)
                    {
                        if (GamePad.GetState(PlayerIndex.Three).IsButtonDown(Buttons.Start))
                        {
                            manPlayerIndex = PlayerIndex.Three;
                            oneDone = true;
                            titleScreen = titleScreen2;
                            menuSelect.Play();
                        }
                    }
                    if (GamePad.GetState(PlayerIndex.Four).IsConnected && oneDone == false)
                    {
                        if (GamePad.GetState(PlayerIndex.Four).IsButtonDown(Buttons.Start))
                        {
                            manPlayerIndex = PlayerIndex.Four;
                            oneDone = true;
                            titleScreen = titleScreen2;
                            menuSelect.Play();
                        }
                    }
                }
                // The pick for the woman runs in the same frame the man is chosen. A second pad
                // already holding Start therefore completes selection at once, while the man's own
                // pad is excluded by the index check.
                if (oneDone == true)
                {
                    if (GamePad.GetState(PlayerIndex.One).IsConnected && manPlayerIndex != PlayerIndex.One)
                    {
                        if (GamePad.GetState(PlayerIndex.One).IsButtonDown(Buttons.Start))
                        {
                            womanPlayerIndex = PlayerIndex.One;
                            gameState = Gamestate.Menus;
                            menuSelect.Play();
                            promptSaveDevice();
                            vibrationIndexSet = false;
                        }
                    }
                    if (GamePad.GetState(PlayerIndex.Two).IsConnected && manPlayerIndex != PlayerIndex.Two)
                    {
                        if (GamePad.GetState(PlayerIndex.Two).IsButtonDown(Buttons.Start))
                        {
                            womanPlayerIndex = PlayerIndex.Two;
                            gameState = Gamestate.Menus;
                            menuSelect.Play();
                            promptSaveDevice();
                            vibrationIndexSet = false;
                        }
                    }
                    if (GamePad.GetState(PlayerIndex.Three).IsConnected && manPlayerIndex != PlayerIndex.Three)
                    {
                        if (GamePad.GetState(PlayerIndex.Three).IsButtonDown(Buttons.Start))
                        {
                            womanPlayerIndex = PlayerIndex.Three;
                            gameState = Gamestate.Menus;
                            menuSelect.Play();
                            promptSaveDevice();
                            vibrationIndexSet = false;
                        }
                    }
                    if (GamePad.GetState(PlayerIndex.Four).IsConnected && manPlayerIndex != PlayerIndex.Four)
                    {
                        if (GamePad.GetState(PlayerIndex.Four).IsButtonDown(Buttons.Start))
                        {
                            womanPlayerIndex = PlayerIndex.Four;
                            gameState = Gamestate.Menus;
                            menuSelect.Play();
                            promptSaveDevice();
                            vibrationIndexSet = false;
                        }
                    }


                }
            }
        }
        #endregion
        #endregion
        #endregion
        #endregion
        #endregion
        /// <summary>
        /// One-time switch to the burnt forest. It changes jump velocity, bird gravity, top speed,
        /// flap and boost strength and the flap bar's maximum, swaps the HUD bar, background and
        /// cloud art, and changes the music. Human gravity, acceleration, friction and the rope
        /// values keep their current settings.
        /// </summary>
        private void changeWorldParameters()
        {
            jumpVel = 0.4f;
            birdGravity = 0.0003f;
            maxV = 0.3f;
            flapIncremement = 0.2f;
            boostIncrement = 0.75f;
            gameWoman.flapBar.mMaxStrength = 200f;
            flapBarTexture = flapBar2;
            parallaxScroller.layerList[0].texture = burnedForest0;
            parallaxScroller.layerList[1].texture = burnedForest1;
            parallaxScroller.layerList[2].texture = burnedForest2;
            clouds = burntClouds;
            music.setBurntForest();
        }
        /// <summary>
        /// Boss settings. Jump velocity, bird gravity, top speed and flap increment return to their
        /// Initialize values, while boost stays at the burnt-forest 0.75 and the flap bar maximum
        /// is 150.
        /// </summary>
        private void bossFightParameteres()
        {
            jumpVel = 0.6f;
            birdGravity = 0.0004f;
            maxV = 0.23f;
            flapIncremement = 0.1f;
            boostIncrement = 0.75f;
            gameWoman.flapBar.mMaxStrength = 150f;
            flapBarTexture = flapBar3;
            music.setBoss();
        }

        #region draw stuff
        #region Draw Methods
        /// <summary>
        /// All drawing goes into one batch sorted back to front, so a smaller layer depth is drawn
        /// on top. For example, the menu frame at 0.5 covers the menu background at 1.0, the HUD
        /// bars at 0.1–0.11 cover clouds at 0.85, and the save icon at 0 covers everything.
        /// World-space sprites subtract cameraXpos (and the camera Y offset) to reach screen space.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend);
            if (gameState == Gamestate.Initialising)
            {
                if (drawTitle) spriteBatch.Draw(titleScreen, Vector2.Zero, Color.White);
                if (drawWarning) spriteBatch.Draw(autoSaveWarning, Vector2.Zero, Color.White);
            }
            // Menu items are blue by default, grey when unavailable and white when selected, with
            // the selected colour taking priority.
            if (gameState == Gamestate.Menus)
            {
                spriteBatch.Draw(menuFrame, new Rectangle(96, 54, 700, 500), null, new Color(255, 255, 255, 180), 0f, Vector2.Zero, SpriteEffects.None, 0.5f);
                spriteBatch.Draw(menuBackground, Vector2.Zero, null, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 1.0f);
                foreach (MenuItem m in mainMenus[currentMenuScreen].items)
                {
                    MenuItem tempMenuItem = m;
                    // In trial mode, an item labelled Continue is not drawn.
                    if (tempMenuItem.optionText != "Continue" || !Guide.IsTrialMode)
                    {
                        Color tempColor = Color.Blue;
                        if (tempMenuItem.Available == false) tempColor = Color.Gray;
                        if (tempMenuItem.selected) tempColor = Color.White;
                        if (!playCreditsVideo)
                        {
                            spriteBatch.DrawString(menuFont, tempMenuItem.optionText, tempMenuItem.pos, tempColor);
                        }
                    }
                }
                // The values column at x 600 lines up with option rows 0 to 4 at y 72 + 70i.
                if (currentMenuScreen == 1)
                {
                    float tempX = 600;
                    Color tempColor = Color.Blue;
                    spriteBatch.DrawString(menuFont, fxVolume.ToString(), new Vector2(tempX, 72), tempColor);
                    spriteBatch.DrawString(menuFont, musicVolume.ToString(), new Vector2(tempX, 142), tempColor);
                    spriteBatch.DrawString(menuFont, voiceVolume.ToString(), new Vector2(tempX, 212), tempColor);
                    spriteBatch.DrawString(menuFont, gameMan.vibrationFX.Active.ToString(), new Vector2(tempX, 282), tempColor);
                    spriteBatch.DrawString(menuFont, gameWoman.vibrationFX.Active.ToString(), new Vector2(tempX, 352), tempColor);
                }
            }
            // A video frame, when present, fills the screen at depth 0 over the rest of the scene.
            if (videoTexture != null)
            {
                spriteBatch.Draw(videoTexture, screen, null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0);
            }
            if (gameState == Gamestate.Playing || gameState == Gamestate.Boss || gameState == Gamestate.Cutscene)
            {
                if (cameraLockout) spriteBatch.Draw(cameraLockoutTexture, new Vector2(SCREEN_WIDTH - 128, 60), null, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0.05f);
                if (introCountdown > 0)
                {
                    if (!introVideoPlayed)
                    {
                        // The intro image scrolls up as the countdown falls. At 80000 ms left it
                        // sits at y 0, and at 40000 ms left it is at 0.036 × -40000 = -1440.
                        spriteBatch.Draw(introVideoScreen, new Vector2(0, (float)(0.036 * (introCountdown - 80000))), null, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                    }
                }
                // The parallax background is hidden in debug mode.
                if (!debugMode) parallaxScroller.Draw(cameraXpos, spriteBatch);
                if (gameMenuMode == true)
                {
                    spriteBatch.Draw(gameMenuBox, new Vector2(128, 72), null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);
                    foreach (MenuItem m in gameMenus[gameMenuScreen].items)
                    {
                        MenuItem tempMenuItem = m;
                        Color tempColor = Color.Blue;
                        if (tempMenuItem.selected) tempColor = Color.White;
                        spriteBatch.DrawString(menuFont, tempMenuItem.optionText, tempMenuItem.pos, tempColor);
                    }
                    if (gameMenuScreen == 1)
                    {
                        float tempX = 700;
                        Color tempColor = Color.Blue;
                        spriteBatch.DrawString(menuFont, fxVolume.ToString(), new Vector2(tempX, 142), tempColor);
                        spriteBatch.DrawString(menuFont, musicVolume.ToString(), new Vector2(tempX, 212), tempColor);
                        spriteBatch.DrawString(menuFont, voiceVolume.ToString(), new Vector2(tempX, 282), tempColor);
                        spriteBatch.DrawString(menuFont, gameMan.vibrationFX.Active.ToString(), new Vector2(tempX, 352), tempColor);
                        spriteBatch.DrawString(menuFont, gameWoman.vibrationFX.Active.ToString(), new Vector2(tempX, 422), tempColor);

                    }
                }
                #region Draw Clouds Layer
                // The clouds are one 2560-pixel texture drawn twice side by side and shifted by
                // the camera plus a drift of 0.1 pixels per millisecond. The loop wraps the first
                // copy to no further left than -2560, so the two copies always cover the screen.
                // For example, camera 3000 and drift 500 give -3500, which wraps to -940, and the
                // second copy then starts at 1620.
                Rectangle tempRect = new Rectangle(0, 0, 2560, 720);
                tempRect.X -= (int)cameraXpos;
                cloudPosX += gameTime.ElapsedGameTime.Milliseconds * 0.1f;
                tempRect.X -= (int)cloudPosX;
                while (tempRect.X < -2560)
                {
                    tempRect.X += 2560;
                }
                spriteBatch.Draw(clouds, tempRect, null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.85f);
                tempRect.X += 2560;
                spriteBatch.Draw(clouds, tempRect, null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.85f);
                #endregion

                #region Platforms
                if (introVideoPlayed)
                {
                    foreach (TerrainRectangle t in gameRectangles)
                    {
                        // The source rectangle has the terrain's own size, so custom terrain shows
                        // the top-left part of its texture at 1:1 scale rather than stretching it.
                        Rectangle rect = new Rectangle((int)t.pos.X, (int)t.pos.Y, (int)t.extents.X, (int)t.extents.Y);
                        Rectangle drawRect = new Rectangle(0, 0, (int)t.extents.X, (int)t.extents.Y);
                        rect.X -= (int)cameraXpos;
                        rect.Y -= (int)cameraYpos;


                        // Fixed terrain depths: custom at 0.4, in front of the small pieces at
                        // 0.37–0.39. The moving-terrain depths further down sit behind these, from
                        // 0.47 to 0.6.
                        float temp = 1.0f;
                        if (t.GetType() == typeof(SmallHorPlat)) temp = 0.39f;
                        if (t.GetType() == typeof(SmallVertPlat)) temp = 0.38f;
                        if (t.GetType() == typeof(SmallSquare)) temp = 0.37f;

                        if (t.GetType() == typeof(CustomTerrain))
                        {
                            // The textureless top-edge strips are skipped here.
                            if (t.texture != null)
                            {
                                spriteBatch.Draw(t.texture, rect, drawRect, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.4f);
                            }
                        }
                        else
                            spriteBatch.Draw(t.texture, rect, null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, temp);

                        // Debug mode overlays each collision box, green when clear and red when
                        // its contact flag was set this frame.
                        if (debugMode)
                        {
                            for (int j = 0; j < t.debugRectangles.Count; j++)
                            {
                                Rectangle r = t.debugRectangles[j];
                                r.X -= (int)cameraXpos;
                                r.Y -= (int)cameraYpos;
                                Color tmpCol = new Color(0, 255, 0, 150);
                                if (t.intersecting[j]) tmpCol = new Color(255, 0, 0, 155);
                                spriteBatch.Draw(whiteSquareTexture, r, null, tmpCol, 0, Vector2.Zero, SpriteEffects.None, 0.19f);
                            }
                        }
                    }
                    foreach (Vector2 v in gameMan.gameHooks)
                    {
                        // Hook sprites are shifted 6 pixels up and left and drawn around an origin
                        // of (10, 10).
                        Vector2 chordTemp = new Vector2(v.X - (float)cameraXpos - 6, v.Y - (float)cameraYpos - 6);
                        spriteBatch.Draw(gameHookTexture, chordTemp, null, Color.White, 0, new Vector2(10), (float)1.0, SpriteEffects.None, 0.3f);
                    }
                    #region Switches
                    foreach (Step s in gameSteps)
                    {
                        Rectangle rect = s.rect;

                        rect.X -= (int)cameraXpos;
                        rect.Y -= (int)cameraYpos;
                        Color col = Color.White;
                        if (debugMode && s.active) col = new Color(240, 0, 0, 150);
                        spriteBatch.Draw(s.texture, rect, null, col, 0, Vector2.Zero, SpriteEffects.None, 0.29f);
                    }
                    #endregion

                    #region MTerrain
                    // The switches drawn are those in the man's switch list, which UpdateCore
                    // points at gameSwitches. A pressed switch is drawn with its half-height
                    // rectangle.
                    foreach (Switch s in gameMan.switchList)
                    {
                        Rectangle rect = s.rectFull;
                        if (s.pressed) rect = s.rectHalf;

                        rect.X -= (int)cameraXpos;
                        rect.Y -= (int)cameraYpos;
                        spriteBatch.Draw(s.texture, rect, null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.3f);

                        foreach (MovingTerrain terrain in s.terrainList)
                        {
                            MovingTerrain temp = terrain;
                            rect = new Rectangle((int)temp.t.pos.X, (int)temp.t.pos.Y, (int)temp.t.extents.X, (int)temp.t.extents.Y);

                            rect.X -= (int)cameraXpos;
                            rect.Y -= (int)cameraYpos;
                            Color col = new Color(255, 255, 255, 255);
                            float tempDis = 1.0f;
                            if (temp.t.GetType() == typeof(CustomTerrain)) tempDis = 0.5f;
                            if (temp.t.GetType() == typeof(SmallHorPlat)) tempDis = 0.49f;
                            if (temp.t.GetType() == typeof(SmallVertPlat)) tempDis = 0.48f;
                            if (temp.t.GetType() == typeof(SmallSquare)) tempDis = 0.47f;
                            spriteBatch.Draw(temp.t.texture, rect, null, col, 0, Vector2.Zero, SpriteEffects.None, tempDis);

                            if (debugMode)
                            {
                                for (int j = 0; j < temp.t.debugRectangles.Count; j++)
                                {
                                    Rectangle r = temp.t.debugRectangles[j];
                                    r.X -= (int)cameraXpos;
                                    r.Y -= (int)cameraYpos;
                                    Color tmpCol = new Color(0, 255, 0, 150);
                                    if (temp.t.intersecting[j]) tmpCol = new Color(255, 0, 0, 155);
                                    spriteBatch.Draw(whiteSquareTexture, r, null, tmpCol, 0, Vector2.Zero, SpriteEffects.None, 0.19f);
                                }
                            }
                        }

                    }
                    // Terrain moved by hook switches is drawn at its current position. The
                    // switches themselves are not drawn, because their hooks already appear in the
                    // hook loop above.
                    foreach (HookSwitch s in gameMan.hookSwitchList)
                    {
                        Rectangle rect = s.mRect;

                        foreach (MovingTerrain terrain in s.mTerrainList)
                        {
                            MovingTerrain temp = terrain;
                            rect = new Rectangle((int)temp.t.pos.X, (int)temp.t.pos.Y, (int)temp.t.extents.X, (int)temp.t.extents.Y);

                            rect.X -= (int)cameraXpos;
                            rect.Y -= (int)cameraYpos;
                            Color col = new Color(255, 255, 255, 255);
                            float tempDis = 1.0f;
                            if (temp.t.GetType() == typeof(CustomTerrain)) tempDis = 0.6f;
                            if (temp.t.GetType() == typeof(SmallHorPlat)) tempDis = 0.59f;
                            if (temp.t.GetType() == typeof(SmallVertPlat)) tempDis = 0.58f;
                            if (temp.t.GetType() == typeof(SmallSquare)) tempDis = 0.57f;
                            spriteBatch.Draw(temp.t.texture, rect, null, col, 0, Vector2.Zero, SpriteEffects.None, tempDis);

                            if (debugMode)
                            {
                                for (int j = 0; j < temp.t.debugRectangles.Count; j++)
                                {
                                    Rectangle r = temp.t.debugRectangles[j];
                                    r.X -= (int)cameraXpos;
                                    r.Y -= (int)cameraYpos;
                                    Color tmpCol = new Color(0, 255, 0, 150);
                                    if (temp.t.intersecting[j]) tmpCol = new Color(255, 0, 0, 155);
                                    spriteBatch.Draw(whiteSquareTexture, r, null, tmpCol, 0, Vector2.Zero, SpriteEffects.None, 0.19f);
                                }
                            }
                        }

                    }
                    #endregion
                    #region Rope
                    // The rope is drawn as evenly spaced segments from the hook toward the top
                    // centre of the man. The count is the distance divided by the texture width
                    // plus 2, rounded down: for example, a distance of 100 with an 8-pixel texture
                    // gives 10 segments, 10 pixels apart.
                    if (gameMan.hookFound)
                    {
                        int segments = 0;

                        if (gameMan.gameHooks.Count > 0)
                        {
                            segments = (int)Vector2.Distance(gameMan.pos + new Vector2(Human.WIDTH / 2, 0),
                                gameMan.gameHooks[gameMan.currentHookIndex]) / (Man.chordTexture.Width + 2);

                            Vector2 unitForce = gameMan.pos + new Vector2(Human.WIDTH / 2, 0) - gameMan.gameHooks[gameMan.currentHookIndex];
                            unitForce.Normalize();
                            for (int i = 0; i < segments; i++)
                            {
                                Vector2 chordTemp = gameMan.gameHooks[gameMan.currentHookIndex] + (i * (Man.chordTexture.Width + 2) * unitForce);
                                chordTemp.X -= cameraXpos;
                                float rotation = 0;
                                spriteBatch.Draw(ropeTexture, chordTemp, null, Color.White, rotation, Vector2.Zero, 1.0f, SpriteEffects.None, 0.2f);
                            }
                        }
                    }
                    #endregion
                    #region drawHuman
                    // Each human is drawn from its current sprite-sheet cell, facing the way its
                    // SpriteEffects value sets.
                    foreach (Human h in gameHumans)
                    {
                        Rectangle temp = h.posRect;
                        temp.X -= (int)cameraXpos;
                        temp.Y -= (int)cameraYpos;
                        spriteBatch.Draw(h.spriteSheet, temp, h.currentRect, Color.White, 0, Vector2.Zero, h.spriteEffect, 0.2f);

                        if (debugMode)
                        {
                            for (int i = 0; i < h.debugRectangles.Count; i++)
                            {
                                Rectangle r = h.debugRectangles[i];
                                r.X -= (int)cameraXpos;
                                r.Y -= (int)cameraYpos;
                                Color tmpCol = new Color(0, 255, 0, 150);
                                if (h.intersecting[i]) tmpCol = new Color(255, 0, 0, 150);
                                spriteBatch.Draw(whiteSquareTexture, r, null, tmpCol, 0, Vector2.Zero, SpriteEffects.None, 0.19f);
                            }
                        }
                    }
                    #endregion
                    #region Arrows
                    // The aiming arrow appears only while the woman is in a runway. It is rotated
                    // by its angle about its own origin.
                    if (gameWoman.inRunway)
                    {
                        Rectangle temp = gameWoman.arrow.mRectangle;
                        temp.X -= (int)cameraXpos;
                        temp.Y -= (int)cameraYpos;
                        spriteBatch.Draw(gameWoman.arrow.texture, temp, null, gameWoman.arrow.mColor, (float)gameWoman.arrow.mTheta, gameWoman.arrow.mOrigin, SpriteEffects.None, 0.3f);
                    }
                    #endregion
                    #region Gates and Continues
                    // Gates appear as translucent pink boxes. Continue points are brown, or blue
                    // once activated.
                    foreach (WomanGate g in gameWoman.gates)
                    {
                        Rectangle temp = g.mRect;
                        temp.X -= (int)cameraXpos;
                        temp.Y -= (int)cameraYpos;
                        Color col = new Color(255, 192, 203, 150);
                        spriteBatch.Draw(whiteSquareTexture, temp, null, col, 0, Vector2.Zero, SpriteEffects.None, 0.3f);
                    }
                    foreach (ContinuePoint c in gameWoman.continuePoints)
                    {
                        Rectangle temp = c.mRect;
                        temp.X -= (int)cameraXpos;
                        temp.Y -= (int)cameraYpos;
                        Color col = new Color(165, 42, 42, 150);
                        if (c.mActivated) col = new Color(0, 20, 150, 150);
                        spriteBatch.Draw(whiteSquareTexture, temp, null, col, 0, Vector2.Zero, SpriteEffects.None, 0.3f);
                    }
                    #endregion
                    #region Woman Stuff
                    //Bar
                    spriteBatch.Draw(whiteSquareTexture, gameWoman.powerBar.mReleaseRectangle, gameWoman.powerBar.mReleaseRectangle, Color.Red, 0, Vector2.Zero, SpriteEffects.None, 0.1f);
                    // The power and flap fills are drawn at depth 0.1, in front of their bar
                    // frames at 0.11.
                    spriteBatch.Draw(whiteSquareTexture, gameWoman.flapBar.mReleaseRectangle, gameWoman.flapBar.mReleaseRectangle, Color.Purple, 0, Vector2.Zero, SpriteEffects.None, 0.1f);
                    //FlapBar n StrBar
                    Color col2 = new Color(255, 255, 255, 200);
                    spriteBatch.Draw(strengthBarTexture, new Vector2(300, SCREEN_HEIGHT - 56), null, col2, 0, new Vector2(26, -2), (float).93, SpriteEffects.None, 0.11f);
                    spriteBatch.Draw(flapBarTexture, new Vector2(700, SCREEN_HEIGHT - 56), null, col2, 0, new Vector2(26, -1), (float)1.0, SpriteEffects.None, 0.11f);
                    #endregion
                    #region Faery
                    // The faery is drawn at its position rectangle without the camera offset, so
                    // its position is in screen space.
                    Rectangle tempRec = gameBirdFaery.posRect;
                    spriteBatch.Draw(gameBirdFaery.spriteSheet, tempRec, gameBirdFaery.currentRect, Color.White, 0, Vector2.Zero, gameBirdFaery.spriteEffect, 0.17f);
                    #endregion
                    #region RunwayDraw
                    foreach (BirdRunway b in gameWoman.runways)
                    {
                        Rectangle temp = b.mRectangle;
                        temp.X -= (int)cameraXpos;
                        temp.Y -= (int)cameraYpos;
                        Color col = new Color(128, 0, 128, 150);
                        spriteBatch.Draw(whiteSquareTexture, temp, null, col, 0, Vector2.Zero, SpriteEffects.None, 0.3f);
                    }
                    #endregion

                    #region Debug
                    // Debug text lines are stacked 20 pixels apart from the top-left corner.
                    if (debugMode)
                    {
                        Color col = Color.Red;
                        spriteBatch.DrawString(debugFont, humanGravString, Vector2.Zero, col);
                        spriteBatch.DrawString(debugFont, jumpVelString, new Vector2(0, 20), col);
                        spriteBatch.DrawString(debugFont, maxAstring, new Vector2(0, 40), col);
                        spriteBatch.DrawString(debugFont, maxVstring, new Vector2(0, 60), col);
                        spriteBatch.DrawString(debugFont, frictionString, new Vector2(0, 80), col);
                        spriteBatch.DrawString(debugFont, manAccX, new Vector2(0, 100), col);
                        spriteBatch.DrawString(debugFont, manVelX, new Vector2(0, 120), col);
                        spriteBatch.DrawString(debugFont, manPosString, new Vector2(0, 140), col);
                        spriteBatch.DrawString(debugFont, springString, new Vector2(0, 160), col);
                        spriteBatch.DrawString(debugFont, deltaString, new Vector2(0, 180), col);
                        spriteBatch.DrawString(debugFont, phi0string, new Vector2(0, 200), col);
                        spriteBatch.DrawString(debugFont, currentTimeString, new Vector2(0, 220), col);
                        spriteBatch.DrawString(debugFont, dThetaString, new Vector2(0, 240), col);
                        spriteBatch.DrawString(debugFont, swingIncrementString, new Vector2(0, 260), col);
                        spriteBatch.DrawString(debugFont, ropeIncrementString, new Vector2(0, 280), col);
                        spriteBatch.DrawString(debugFont, birdGravString, new Vector2(0, 300), col);
                        spriteBatch.DrawString(debugFont, flapIncrementString, new Vector2(0, 320), col);
                        spriteBatch.DrawString(debugFont, boostIncrementString, new Vector2(0, 340), col);
                        spriteBatch.DrawString(debugFont, "Muffin pos: " + gameMuffin.pos.ToString(), new Vector2(0, 360), col);
                        spriteBatch.DrawString(debugFont, "Man Carry Mode  : " + gameMan.carryMode.ToString(), new Vector2(0, 380), col);
                        spriteBatch.DrawString(debugFont, "Woman Carry Mode: " + gameWoman.carryMode.ToString(), new Vector2(0, 400), col);
                    }
                    // With a hook attached, two short bars point along the rope force direction
                    // (red) and opposite the perpendicular acceleration (purple), using atan2 for
                    // their angles.
                    if (debugMode && gameMan.hookFound)
                    {
                        spriteBatch.Draw(whiteSquareTexture, new Rectangle((int)gameMan.pos.X, (int)gameMan.pos.Y, 20, 3), null, Color.Red, (float)Math.Atan2(gameMan.forceDirection.Y, gameMan.forceDirection.X), Vector2.Zero, SpriteEffects.None, 0.0f);
                        spriteBatch.Draw(whiteSquareTexture, new Rectangle((int)gameMan.pos.X, (int)gameMan.pos.Y, 20, 3), null, Color.Purple, (float)Math.PI + (float)Math.Atan2(gameMan.perpAcc.Y, gameMan.perpAcc.X), Vector2.Zero, SpriteEffects.None, 0.0f);
                    }
                    #endregion
                    #endregion
                }
            }
            // The T-Rex, muffin, cage and duck are drawn without the camera offset, in screen
            // coordinates. The cage appears only during the fight.
            if (gameState == Gamestate.Boss || gameState == Gamestate.Cutscene)
            {
                spriteBatch.Draw(gameTRex.spriteSheet, gameTRex.posRect, gameTRex.currentRect, Color.White, 0, Vector2.Zero, gameTRex.spriteEffect, 0.18f);
                spriteBatch.Draw(gameMuffin.texture, gameMuffin.rectangle, null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.2f);
                if (gameState == Gamestate.Boss) spriteBatch.Draw(cage, new Vector2(32, 588), null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.17f);
                spriteBatch.Draw(gameDuck.spriteSheet, gameDuck.posRect, gameDuck.currentRect, Color.White, 0, Vector2.Zero, gameDuck.spriteEffect, 0.165f);

            }

            if (gameState == Gamestate.Credits)
            {
                spriteBatch.Draw(creditsTexture, creditsPos, Color.White);
            }
            // The memory-card icon appears in the bottom-right corner while a save device exists
            // and the 1000 ms save countdown is running.
            if(saveDevice!=null)
            {
             
            if (saveIconCount > 0)
            {
                spriteBatch.Draw(memoryLogo, new Vector2(SCREEN_WIDTH - 150, SCREEN_HEIGHT - 150), null, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);
            }
            }
            
            spriteBatch.End();
            // Lets the registered components, including the save device, draw after the batch has
            // closed.
            base.Draw(gameTime);
        }
        #endregion
        #endregion
    }
}
