/*
 * Holds UI and achievement text for one language in a shared static array and returns entries by
 * integer ID. Initialize runs once: it builds tables for English, Spanish, German, Italian, French
 * and Portuguese, picks one by comparing GameManager.LANGUAGE with two-letter codes, points
 * library at it and clears the other five. GetString then indexes library with a TEXT_ constant,
 * so Initialize must run before the first GetString call.
 */
using UnityEngine;
[System.Serializable]
public class TextLibrary : MonoBehaviour {
    /// <summary>
    /// Each constant is a slot index; all six tables list 36 strings in this same order, 0 through
    /// 35, so new text needs a new constant and an entry at that same index in every table.
    /// </summary>
    public static int TEXT_HELP=0;
	public static int TEXT_CREDITS =1;
	public static int TEXT_RESET =2;
	public static int TEXT_YES =3;
	public static int TEXT_NO=4;
	public static int TEXT_ACCEPT =5;
	public static int TEXT_CANCEL=6;
	public static int TEXT_POST =7;
	public static int TEXT_BACK_MENU=8;
	public static int TEXT_CONGRATULATIONS=9;
	public static int TEXT_TIME_COMPLETED =10;
	public static int TEXT_LEVEL =11;
	public static int TEXT_CONGRATULATIONS_DEMO =12;
	public static int TEXT_HELP_MOVE =13;
	public static int TEXT_HELP_PLATFORM=14;
	public static int TEXT_OPENFEINT =15;
	public static int TEXT_START =16;
	public static int TEXT_CONTINUE =17;
	public static int TEXT_MORE_GAMES =18;
	public static int TEXT_WANT_TO_EXIT =19;
	public static int TEXT_RANKING =20;
	public static int TEXT_RETRY =21;
	public static int TEXT_SAVE_GAME =22;
	public static int TEXT_TOUCH_SCREEN =23;
	public static int TEXT_LOADING =24;
	public static int TEXT_GAME_OVER =25;
	public static int TEXT_MR_UNTOUCHABLE =26;
	public static int TEXT_FIRST_STEPS =27;
	public static int TEXT_WELL_COLLECTOR =28;
	public static int TEXT_GREAT_COLLECTOR =29;
	public static int TEXT_DEVASTATION =30;
	public static int TEXT_BAT_KILLER =31;
	public static int TEXT_GREDY =32;
	public static int TEXT_LONG_ROAD =33;
	public static int TEXT_INFINITY =34;
	public static int TEXT_SPIDER_KILLER =35;

	/// <summary>
	/// Points at the table Initialize selected; it stays null until then, so GetString before
	/// Initialize fails on the null reference.
	/// </summary>
	public static UnityScript.Lang.Array library;
	/// <summary>
	/// Set before the tables are built, so every later Initialize call returns at once, even if the
	/// language code has changed since.
	/// </summary>
	public static bool isInitialized= false;
	/// <summary>
	/// After Initialize only the selected table keeps its entries; the other five are emptied.
	/// </summary>
	private static UnityScript.Lang.Array textLibraryES;
	private static UnityScript.Lang.Array textLibraryEN;
	private static UnityScript.Lang.Array textLibraryDE;
	private static UnityScript.Lang.Array textLibraryFR;
	private static UnityScript.Lang.Array textLibraryIT;
	private static UnityScript.Lang.Array textLibraryPT;

	//gives back string from library
	public static string GetString (int id) {
		// Entries are typed object; anything not already a string is passed through the Boo
		// runtime's Coerce to string before the final cast.
		object text = library[id];
		if(!(text is string)) text = Boo.Lang.Runtime.RuntimeServices.Coerce(text, typeof(string));
			return (string)text;
	}
		
		public static void Initialize() 
		{
			if(isInitialized == false) 
			{
				isInitialized = true;
				
				// English is the only complete table: slot 0 is the help text, 1 the credits, 15 a
				// two-line label, and slots 9, 12, 13 and 14 are empty. Slot 10 ends with "(time:
				// " and no closing parenthesis. Strings containing \n show as several lines.
				textLibraryEN = new UnityScript.Lang.Array(new object[]{"your objective is to complete all operations appearing on the cube's sizes as soon as possible.\nyou have to select one square in each size in order to solve the operation.\npink size is the solution to the operations.\ndrag your finger over the screen to rotate the cube.\nthere is an operations' history you can use to repeat solutions if you have failed any of them and you can't complete the whole cube.", 
				"\n\nAn original game from\n\nLANTERN GAMES.\n\nProduced and programmed by:\nAlex Doe.\n\nGrafics:\nSam Roe.\n\nCopyright Lantern Games\n2011.\n\nwww.lanterngames.example\n\nVisit our facebook webpage.", 
				"Will be lost your score\nAre you sure?", 
				"Yes", 
				"No", 
				"Accept", 
				"Cancel", 
				"New Record!!! \n Post to facebook?", 
				"Back to main menu?", 
				"",
				"Completed!\n\n(time: ",
				"LEVEL ",
				"","","","Leaderboard\nAchievements",
				"START",
				"CONTINUE",
				"MORE GAMES ",
				"Want you will to exit?",
				"Ranking? ",
				"Retry? ",
				"Save Game? ",
				"Touch the screen",
				"Loading...",
				"Game Over",
				"MR_UNTOUCHABLE!",
				"FIRST_STEPS!",
				"WELL_COLLECTOR!",
				"GREAT_COLLECTOR!",
				"DEVASTATION!",
				"BAT_KILLER!",
				"GREDY!",
				"LONG_ROAD!",
				"INFINITY!",
				"SPIDER_KILLER!"
				});
			

				
				// Same 36-slot order as English, but slots 0, 2, 5, 6, 7, 9, 10, 12 to 15 and 20
				// are empty, so GetString returns "" for help, reset, accept, cancel, post and
				// ranking here. The ten achievement names at 26 to 35 stay in English.
				textLibraryES =new UnityScript.Lang.Array(new object[]{"", 
					"\n\nUn juego original de\n\nLANTERN GAMES.\n\n\nProducido y programado por:\n\nAlex Doe\n\nSam Roe\n\n\nGraficos:\n\nChris\nMoe\n\nSam Roe\n\n\nCopyright Lantern Games\n2011.\n\n\n\nwww.lanterngames.example\n\n\nVisita nuestra página web",
					"", 
					"Si", 
					"No", 
					"", 
					"", 
					"", 
					" Volver al menu?", 
					"",
					"",
					"NIVEL ",
					"","","","","JUGAR",
					"CONTINUAR ",
					"MAS JUEGOS ",
					"¿Quiere salir?",
					"",
					"¿Intentarlo de nuevo?",
					"¿Guardar Partida?",
					"Toca la pantalla",
					"Cargando...",
					"Juego Terminado",
					"MR_UNTOUCHABLE!","FIRST_STEPS!","WELL_COLLECTOR!","GREAT_COLLECTOR!","DEVASTATION!","BAT_KILLER!","GREDY!","LONG_ROAD!","INFINITY!","SPIDER_KILLER!"
					});

				// German follows the Spanish layout slot for slot, with the same empty slots; an
				// index shift in any one table would show the wrong text only in that language.
				textLibraryDE =new UnityScript.Lang.Array(new object[]{"", 
					"\n\nEin originelles Spiel\n\nLANTERN GAMES.\n\n\nProduziert und programmiert von:\n\nAlex Doe\n\nSam Roe\n\n\nGrafik :\n\nChris\nMoe\n\nSam Roe\n\n\nCopyright Lantern Games\n2011.\n\n\n\nwww.lanterngames.example\n\n\nBesuchen Sie unsere Website b",
					"", 
					"Ja", 
					"Nicht", 
					"", 
					"", 
					"", 
					" Gehen Sie zurück\nzum Menü?", 
					"",
					"",
					"Ebene ",
					"","","","","spielen",
					"fortsetzen",
					"  mehr Spiele",
					"Ausgehen?",
					"",
					"Wiederholung?",
					"Login speichern\nArtikel?",
					"Berühren Sie\nden Bildschirm",
					"Loading ...",
					"Fertige Spiel",
					"MR_UNTOUCHABLE!","FIRST_STEPS!","WELL_COLLECTOR!","GREAT_COLLECTOR!","DEVASTATION!","BAT_KILLER!","GREDY!","LONG_ROAD!","INFINITY!","SPIDER_KILLER!"
				});

				// Italian table, with the same 36 slots and the same empty positions as the
				// Spanish one.
				textLibraryIT =new UnityScript.Lang.Array(new object[]{"", 
					"\n\nUn gioco originale \n\nLANTERN GAMES.\n\n\nProdotto e programmato da:\n\nAlex Doe\n\nSam Roe\n\n\nGrafica:\n\nChris\nMoe\n\nSam Roe\n\n\nCopyright Lantern Games\n2011.\n\n\n\nwww.lanterngames.example\n\n\nVisitate il nostro sito ",
					"", 
					"Si", 
					"Non", 
					"", 
					"", 
					"", 
					" Tornate al menù?", 
					"",
					"",
					"LIVELLO ",
					"","","","","GIOCARE",
					"CONTINUARE",
					"ALTRI GIOCHI",
					"Uscire?",
					"",
					"Riprovare?",
					"Salva elemento\ndi login? ",
					"Toccare lo schermo",
					"Caricamento in corso ...",
					"Gioco finito",
					"MR_UNTOUCHABLE!","FIRST_STEPS!","WELL_COLLECTOR!","GREAT_COLLECTOR!","DEVASTATION!","BAT_KILLER!","GREDY!","LONG_ROAD!","INFINITY!","SPIDER_KILLER!"
				});


				// French table, same layout; slot 8 holds the back-to-menu question and 11 the
				// level prefix that a number is appended to.
				textLibraryFR =new UnityScript.Lang.Array(new object[]{"", 
					"\n\nUn jeu original\n\nLANTERN GAMES.\n\n\nProduit et programmé par:\n\nAlex Doe\n\nSam Roe\n\n\nGraphisme :\n\nChris\nMoe\n\nSam Roe\n\n\nCopyright Lantern Games\n2011.\n\n\n\nwww.lanterngames.example\n\n\nVisitez notre site web",
					"", 
					"Oui", 
					"Non", 
					"", 
					"", 
					"", 
					"Retour au menu?", 
					"",
					"",
					"NIVEAU ",
					"","","","","JOUEZ",
					"CONTINUER ",
					"PLUS DE JEUX",
					"Sortir?",
					"",
					"Réessayer?",
					"Enregistrer le\npoint de connexion?",
					"Touchez l'écran",
					"Chargement\nen cours ... ",
					"Jeu Fini",
					"MR_UNTOUCHABLE!","FIRST_STEPS!","WELL_COLLECTOR!","GREAT_COLLECTOR!","DEVASTATION!","BAT_KILLER!","GREDY!","LONG_ROAD!","INFINITY!","SPIDER_KILLER!"
				});
				
				// Portuguese table, same layout; like every table it ends at slot 35 with the last
				// achievement name.
				textLibraryPT =new UnityScript.Lang.Array(new object[]{"", 
					"\n\nUm jogo original\n\nLANTERN GAMES.\n\n\nProduzido e programado por:\n\nAlex Doe\n\nSam Roe\n\n\nGraficos:\n\nChris\nMoe\n\nSam Roe\n\n\nCopyright Lantern Games\n2011.\n\n\n\nwww.lanterngames.example\n\n\nVisite o nosso site",
					"", 
					"Sim", 
					"Não", 
					"", 
					"", 
					"", 
					"Voltar para o menu?", 
					"",
					"",
					"NIVEL ",
					"","","","","JOGAR",
					"CONTINUAR ",
					"MAIS JOGOS ",
					"Sair?",
					"",
					"Repetir?",
					"Salvar item\nde login?",
					"Toque na tela",
					"Loadign...",
					"Jogo terminou",
					"MR_UNTOUCHABLE!","FIRST_STEPS!","WELL_COLLECTOR!","GREAT_COLLECTOR!","DEVASTATION!","BAT_KILLER!","GREDY!","LONG_ROAD!","INFINITY!","SPIDER_KILLER!"
			});
				
				// Only the five codes es, de, fr, pt and it pick a table; any value that matches
				// none of them falls through to English.
				if(GameManager.LANGUAGE=="es"){
						library = textLibraryES;
						// Clearing frees the unused tables' entries while library keeps the chosen
						// one. Switching language later needs isInitialized set back to false,
						// which makes Initialize build all six tables afresh and choose again.
						textLibraryEN.Clear();
						textLibraryPT.Clear();
						textLibraryFR.Clear();
						textLibraryDE.Clear();
						textLibraryIT.Clear();
						}
				else if(GameManager.LANGUAGE=="de"){
						library = textLibraryDE;
						textLibraryEN.Clear();
						textLibraryPT.Clear();
						textLibraryFR.Clear();
						textLibraryES.Clear();
						textLibraryIT.Clear();
						}		
					else if(GameManager.LANGUAGE=="fr"){
						library = textLibraryFR;
						textLibraryEN.Clear();
						textLibraryPT.Clear();
						textLibraryES.Clear();
						textLibraryDE.Clear();
						textLibraryIT.Clear();
						}
					else if(GameManager.LANGUAGE=="pt"){
						library = textLibraryPT;
						textLibraryEN.Clear();
						textLibraryES.Clear();
						textLibraryFR.Clear();
						textLibraryDE.Clear();
						textLibraryIT.Clear();
						}
					else if(GameManager.LANGUAGE=="it"){
						library = textLibraryIT;
						textLibraryEN.Clear();
						textLibraryPT.Clear();
						textLibraryFR.Clear();
						textLibraryDE.Clear();
						textLibraryES.Clear();
						}
					else{
						// English fallback: the five other tables are cleared, leaving only this
						// one filled.
						library = textLibraryEN;
						textLibraryPT.Clear();
						textLibraryES.Clear();
						textLibraryFR.Clear();
						textLibraryDE.Clear();
						textLibraryIT.Clear();
						}
			}
		}
}
