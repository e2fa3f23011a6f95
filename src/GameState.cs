/*
 * Holds the game's screen and menu state as public flags and drives two fullscreen fade overlays.
 * SetState switches between gameplay, game over, main menu and pause, and SetMenuState switches
 * which menu page is shown. Both mostly raise fade flags rather than changing the visuals
 * directly. UpdateMenus then rebuilds the title, the six menu slot labels and the how-to-play page
 * from those flags, and it skips that rebuild while the HUD overlay is fading out. Draw and
 * DrawHUD each advance their fade by one step and paint the overlay texture with the resulting
 * tint. HUDTransition turns every finished HUD fade-out into a fade-in, which UpdateMenus uses to
 * reset the selected slot.
 */
#region Using Statements
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace wellato
{
    public class GameState
    {   
        //Gameplay Campaign State Settings
        public bool isGameplay;
        /// <summary>
        /// Set when the main menu is entered from the credits, and cleared once the next HUD
        /// fade-out finishes in HUDTransition.
        /// </summary>
        public bool wasCredits;
        /// <summary>
        /// The game starts in the credits, and every SetState branch clears this flag.
        /// </summary>
        public bool isCredits = true;
        public bool isGameOver;
        public bool isPaused;
        public bool isMainMenu;
        public bool isTransition;
        /// <summary>
        /// Copied from the argument on each SetMenuState call.
        /// </summary>
        public bool isTrial;

        //Menus
        public int menuItem;

        //Scene Transitions
        public Color tint = Color.White;
        /// <summary>
        /// This starts opaque while HUDFadeIn starts true, so the HUD overlay fades away over the
        /// first DrawHUD calls.
        /// </summary>
        public Color HUDtint = Color.White;
        /// <summary>
        /// Both Draw and DrawHUD draw this texture over the whole viewport, tinted by tint and
        /// HUDtint respectively.
        /// </summary>
        public Texture2D texture;
        public bool sceneFadeOut;
        public bool sceneFadeIn;
        public bool HUDFadeIn = true;
        public bool HUDFadeOut;
        public bool partialSceneFadeOut;
        public bool inTransition;

        //Draws Menu Options
        //Booleans to change menu state
        //When adding a new state, you need to update the UpdateMenu() switch statement with your new state
        //to draw the correct header text, and to add in any unique menu/logic/interaction items
        public MenuItem[] menuOptions = new MenuItem[6];
        /// <summary>
        /// Each SetMenuState branch sets one of these six page flags and clears the other five.
        /// </summary>
        public bool isBase = true;
        public bool isHelpOptions;
        public bool isHighScores;
        public bool isControls;
        public bool isHowToPlay;
        public bool isModeSelect;

        //HowToPlay Page Textures & Header
        public int pageNumber;
        public Texture2D howToPlayer;
        public Texture2D howToEnemies;
        public Texture2D howToScore;
        public Texture2D howToSlowdown;
        public Texture2D currentPage;
        public string menuTitle;

        /// <summary>
        /// Every slot is filled with an item before slot 0 is selected, because SetMenuSelected
        /// touches every element.
        /// </summary>
        public GameState()
        {
            for (int i = 0; i < menuOptions.Length; i++)
            {
                menuOptions[i] = new MenuItem();
            }
            SetMenuSelected(0);
        }

        /// <summary>
        /// Selects slot a and deselects all the others; an index outside 0 to 5, such as -1, leaves
        /// no slot selected.
        /// </summary>
        public void SetMenuSelected(int a)
        {
            for(int i = 0; i < menuOptions.Length; i++)
            {
                if(i == a)
                {
                    menuOptions[i].isSelected = true;
                }
                else
                {
                    menuOptions[i].isSelected = false;
                }
            }
        }

        /// <summary>
        /// This function returns an index to the selected menu option
        /// </summary>
        public int GetMenuSelected()
        {
            // Returns the first selected slot, or -1 when none is selected.
            for (int i = 0; i < menuOptions.Length; i++)
            {
                if (menuOptions[i].isSelected)
                {
                    return i;
                }
            }
            
            return -1;
        }

        public void Initialize()
        {

        }

        #region Menu State Logic
        /// <summary>
        /// A page switch from the main menu, or any switch to How to Play, starts a HUD fade-out,
        /// and UpdateMenus resets the selection later when it sees the following fade-in. Otherwise
        /// slot 0 is selected at once. An unrecognised name changes no page flag but still resets
        /// pageNumber and either the selection or the fade.
        /// </summary>
        public void SetMenuState(string newState, bool isTrial)
        {
            this.isTrial = isTrial;
            if (isMainMenu || newState.Equals("How to Play"))
            {
                HUDFadeOut = true;
            }
            else
            {
                SetMenuSelected(0);
            }
            pageNumber = 0;

            if (newState.Equals("Base"))
            {
                isModeSelect = false;
                isControls = false;
                isHelpOptions = false;
                isHighScores = false;
                isHowToPlay = false;
                isBase = true;
            }
            else if (newState.Equals("Help/Options"))
            {
                isModeSelect = false;
                isControls = false;
                isHowToPlay = false;
                isBase = false;
                isHighScores = false;
                isHelpOptions = true;
            }
            else if (newState.Equals("High Scores"))
            {
                isModeSelect = false;
                isControls = false;
                isHowToPlay = false;
                isHelpOptions = false;
                isBase = false;
                isHighScores = true;
                // No HUD fade is started here, so the Back slot (5) is selected directly instead
                // of waiting for UpdateMenus.
                if (isPaused)
                {
                    SetMenuSelected(5);
                }
            }
            else if (newState.Equals("Controls"))
            {
                isModeSelect = false;
                isHowToPlay = false;
                isHelpOptions = false;
                isBase = false;
                isHighScores = false;
                isControls = true;
                if (isPaused)
                {
                    SetMenuSelected(5);
                }
            }
            else if (newState.Equals("How to Play"))
            {
                isModeSelect = false;
                isHelpOptions = false;
                isBase = false;
                isHighScores = false;
                isControls = false;
                isHowToPlay = true;
            }
            else if (newState.Equals("Mode Select"))
            {
                isHowToPlay = false;
                isHelpOptions = false;
                isBase = false;
                isHighScores = false;
                isControls = false;
                isModeSelect = true;
            }
        }
        /// <summary>
        /// bit 0 steps back and bit 1 steps forward; any other value, or a call during a HUD fade
        /// in either direction, does nothing. Each accepted step starts a HUD fade-out, and
        /// UpdateMenus skips its rebuild during that fade, so the new page texture appears only
        /// once the overlay is opaque. For example, on page 3 a forward call is ignored.
        /// </summary>
        public void SetHowToPlayPage(int bit)
        {
            if(bit == 0 && !HUDFadeOut && !HUDFadeIn)//Going Back
            {
                if(pageNumber > 0)
                {
                    HUDFadeOut = true;
                    pageNumber--;
                }
            }
            else if(bit == 1 && !HUDFadeOut && !HUDFadeIn)//Forward
            {
                if (pageNumber < 3)
                {
                    HUDFadeOut = true;
                    pageNumber++;
                }
            }
        }
        #endregion
        #region Gameplay State Logic
        /// <summary>
        /// Sets exactly one of isGameplay, isGameOver, isPaused and isMainMenu, clears isCredits
        /// and starts the matching fades. An unrecognised name changes nothing.
        /// </summary>
        public void SetState(string newState)
        {
            if (newState.Equals("Gameplay"))
            {
                isCredits = false;
                // The HUD fades out only when leaving the main menu; resuming from pause starts
                // just the scene fade-in.
                if (isMainMenu)
                {
                    HUDFadeOut = true;
                }
                isGameOver = false;
                isPaused = false;
                isMainMenu = false;
                isGameplay = true;
                // StateTransition holds this fade-in until any HUD fade-out has finished.
                sceneFadeIn = true;
                isTransition = false;
            }
            else if (newState.Equals("Game Over"))
            {
                isCredits = false;
                isGameOver = true;
                isPaused = false;
                isMainMenu = false;
                isGameplay = false;
                HUDFadeOut = true;
                sceneFadeOut = true;
            }
            else if (newState.Equals("Main Menu"))
            {
                // This is recorded before isCredits is cleared just below, because that clear
                // would lose the information.
                if (isCredits)
                {
                    wasCredits = true;
                }
                isCredits = false;
                HUDFadeOut = true;
                isGameOver = false;
                isPaused = false;
                isMainMenu = true;
                isGameplay = false;
                sceneFadeOut = true;
            }
            else if (newState.Equals("Paused"))
            {
                isCredits = false;
                isGameOver = false;
                isPaused = true;
                isMainMenu = false;
                isGameplay = false;
                // Only partly darkens the scene, so gameplay stays visible behind the pause menu;
                // the HUD does not fade here.
                partialSceneFadeOut = true;
            }
        }
        #endregion
        /// <summary>
        /// Handles Menu Options, Titles, and States
        /// </summary>
        #region Update Menus
        public void UpdateMenus(bool isTrial)
        {

            // While the HUD overlay fades in, the selection is forced on every call: to the Back
            // slot on the High Scores and Controls pages, and to slot 0 elsewhere. Player input
            // therefore cannot move it until the fade ends.
            if (HUDFadeIn)
            {
                if (isHighScores || isControls)
                {
                    this.SetMenuSelected(5);
                }
                else
                {
                    this.SetMenuSelected(0);
                }
            }
            
            if(!HUDFadeOut)//No point on updating the menu text if it's about to disappear
            {
                if (isMainMenu || isPaused)
                {
                    if (isBase)
                    {
                        #region Title & Menu Options
                        if (isMainMenu)
                        {
                            menuTitle = "";
                        }
                        else if (isPaused)
                        {
                            menuTitle = "Paused";
                        }
                        // In trial mode an extra Unlock Full Game entry takes slot 3 and pushes
                        // Quit down to slot 4, so the index of Quit depends on isTrial.
                        if(!isTrial)
                        {
                            menuOptions[0].SetString("Play");
                            menuOptions[1].SetString("Help");
                            menuOptions[2].SetString("High Scores");
                            menuOptions[3].SetString("Quit");
                            // A null string hides the slot; the final loop of this method sets
                            // exists to false for it.
                            menuOptions[4].SetString(null);
                            menuOptions[5].SetString(null);
                        }
                        else
                        {
                            menuOptions[0].SetString("Play");
                            menuOptions[1].SetString("Help");
                            menuOptions[2].SetString("High Scores");
                            menuOptions[3].SetString("Unlock Full Game");
                            menuOptions[4].SetString("Quit");
                            menuOptions[5].SetString(null);
                        }
                        #endregion
                    }
                    else if (isHelpOptions)
                    {
                        #region Title & Menu Options
                        menuTitle = "Help";
                        menuOptions[0].SetString("How to Play");
                        menuOptions[1].SetString("Controls");
                        menuOptions[2].SetString("Back");
                        menuOptions[3].SetString(null);
                        menuOptions[4].SetString(null);
                        menuOptions[5].SetString(null);
                        #endregion
                    }
                    else if (isHighScores)
                    {
                        #region Title & Menu Options
                        // Both unlock branches give the same title, so only Game1.newModeUnlocked
                        // decides whether it replaces High Scores.
                        if (Game1.newModeUnlocked && Game1.jamUnlocked)
                        {
                            menuTitle = "Congratulations!";
                        }
                        else if (Game1.newModeUnlocked)
                        {
                            menuTitle = "Congratulations!";
                        }
                        else
                        {
                            menuTitle = "High Scores";
                        }
                        menuOptions[0].SetString(null);
                        menuOptions[1].SetString(null);
                        menuOptions[2].SetString(null);
                        menuOptions[3].SetString(null);
                        menuOptions[4].SetString(null);
                        // Only the Back entry is shown, in the last slot, which matches the slot 5
                        // selection made for this page.
                        menuOptions[5].SetString("Back");
                        #endregion
                    }
                    else if (isControls)
                    {
                        #region Title & Menu Options
                        menuTitle = "Controls";
                        menuOptions[0].SetString(null);
                        menuOptions[1].SetString(null);
                        menuOptions[2].SetString(null);
                        menuOptions[3].SetString(null);
                        menuOptions[4].SetString(null);
                        menuOptions[5].SetString("Back");
                        #endregion
                    }
                    else if (isHowToPlay)
                    {
                        #region Title & Menu Options
                        // The How to Play page shows no title and no entries; its content is the
                        // page texture picked below.
                        menuTitle = "";
                        menuOptions[0].SetString(null);
                        menuOptions[1].SetString(null);
                        menuOptions[2].SetString(null);
                        menuOptions[3].SetString(null);
                        menuOptions[4].SetString(null);
                        menuOptions[5].SetString(null);
                        #endregion
                    }
                    else if (isModeSelect)
                    {
                        #region Title & Menu Options
                        menuTitle = "Choose your Wellato";
                        menuOptions[0].SetString("Original Mix");
                        menuOptions[1].SetString("Expert Remix");
                        menuOptions[2].SetString("Jam Session");
                        // Trial mode locks the second and third modes whatever the unlock flags
                        // say. Slot 0 is not touched here and keeps the availability it already
                        // had.
                        if (isTrial)
                        {
                            menuOptions[1].isAvailable = false;
                            menuOptions[2].isAvailable = false;
                        }
                        else
                        {
                            menuOptions[1].isAvailable = Game1.remixUnlocked;
                            menuOptions[2].isAvailable = Game1.jamUnlocked;
                        }
                        menuOptions[3].SetString(null);
                        menuOptions[4].SetString(null);
                        menuOptions[5].SetString(null);
                        #endregion
                    }
                }
                else
                {
                    // Outside the main and pause menus, every slot is blanked and no title is
                    // shown.
                    menuTitle = "";
                    menuOptions[0].SetString(null);
                    menuOptions[1].SetString(null);
                    menuOptions[2].SetString(null);
                    menuOptions[3].SetString(null);
                    menuOptions[4].SetString(null);
                    menuOptions[5].SetString(null);
                }

                if (isHowToPlay)
                {
                    // Pages run in the order player, enemies, slowdown, then score. A pageNumber
                    // outside 0 to 3 leaves currentPage as it was.
                    if(pageNumber == 0)
                    {
                        currentPage = howToPlayer;
                    }
                    else if(pageNumber == 1)
                    {
                        currentPage = howToEnemies;
                    }
                    else if(pageNumber == 2)
                    {
                        currentPage = howToSlowdown;
                    }
                    else if (pageNumber == 3)
                    {
                        currentPage = howToScore;
                    }
                }
                else
                {
                    currentPage = null;
                }
            }
            // This loop runs on every call, even during a HUD fade-out, so visibility always
            // follows the current labels. Outside mode select it also makes every slot available
            // again, which undoes the locks set on the mode select page.
            foreach (MenuItem a in menuOptions)
            {
                if (!isModeSelect)
                {
                    a.isAvailable = true;
                }
                if(a.itemString == null)
                {
                    a.exists = false;//Exists in this context means if the player can actually see it
                }
                else
                {
                    a.exists = true;//If the string is null, then there is no menu item there
                }
            }
        }
        #endregion
        #region Scene Transitions
        public void StateTransition()
        {
            if (sceneFadeOut)//The delta alpha values can be changed to dramatically effect the speed of the transitions
            {
                // Color clamps each channel to the range 0 to 1, so repeatedly adding 0.15 reaches
                // exactly 255. From alpha 0 the steps go roughly 38, 77, 115 and so on, hit the
                // clamp on the seventh call, and the flag is cleared on the call after that.
                if(tint.A == 255)
                {
                    sceneFadeOut = false;
                }
                else
                {
                    tint = new Color(tint.ToVector4() + new Vector4(0, 0, 0, 0.15f));
                }
            }
            else if (partialSceneFadeOut)//But not that dramatically...
            {
                // Stops once alpha is at least 150 of 255, leaving the scene partly visible; from
                // 0, five steps of 0.12 give about 153.
                if (tint.A >= 150)
                {
                    partialSceneFadeOut = false;
                }
                else
                {
                    tint = new Color(tint.ToVector4() + new Vector4(0, 0, 0, 0.12f));
                }
            }
            else if (sceneFadeIn && !HUDFadeOut)
            {
                // Removes 0.15 of alpha per call until the clamp reaches 0, leaving the overlay
                // fully transparent.
                if (tint.A == 0)
                {
                    sceneFadeIn = false;
                }
                else
                {
                    tint = new Color(tint.ToVector4() + new Vector4(0, 0, 0, -0.15f));
                }
            }
        }

        /// <summary>
        /// The HUD overlay fades to transparent when fading in and to opaque when fading out. A
        /// finished fade-out always switches straight to a fade-in, and this is what lets
        /// UpdateMenus and SetHowToPlayPage swap content while the overlay is opaque.
        /// </summary>
        public void HUDTransition()
        {
            if(HUDFadeIn)
            {
                if(HUDtint.A == 0)
                {
                    HUDFadeIn = false;
                }
                else
                {
                    HUDtint = new Color(HUDtint.ToVector4() + new Vector4(0, 0, 0, -0.15f));
                }
            }
            else if(HUDFadeOut)
            {
                if(HUDtint.A == 255)
                {
                    HUDFadeOut = false;
                    HUDFadeIn = true;
                    // The credits flag lasts only until the first HUD fade-out after the return to
                    // the main menu has finished.
                    wasCredits = false;
                }
                else
                {
                    HUDtint = new Color(HUDtint.ToVector4() + new Vector4(0, 0, 0, 0.15f));
                }
            }
        }
        #endregion
        #region Draw

        /// <summary>
        /// This is used for Background & Default scene transitions
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, Rectangle viewportRect)
        {
            // The fade advances one step per Draw call, so its speed follows the number of calls
            // rather than elapsed time.
            StateTransition();
            spriteBatch.Draw(texture, viewportRect, tint);
        }

        /// <summary>
        /// This is used for HUD specific scene transitions in a top layer to help
        /// separate the background transitions from the HUD transitions.
        /// </summary>
        public void DrawHUD(SpriteBatch spriteBatch, Rectangle viewportRect)
        {
            // The HUD fade advances one step per call, independently of the scene overlay's tint.
            HUDTransition();
            spriteBatch.Draw(texture, viewportRect, HUDtint);
        }
        #endregion
    }
}
