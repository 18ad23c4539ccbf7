/*
 * Runs the title screen: it picks menu texts by system language, spawns random background
 * explosions, and handles the New Game, Controls, Continue and Quit buttons. OnGUI and Update
 * share state through flags. New Game sets showStory, so OnGUI draws the scrolling intro and sets
 * transitionStarted. Update then scrolls the text, counts down timeForStory, calls the fade on
 * mainCamera's FadeInOut, and loads firstSceneName once timeForFading runs out. Continue loads a
 * saved level scene directly, and the Controls panel toggles a Y-axis inversion stored in
 * PlayerPrefs. Time.timeScale is held at 0.2 in the menu and set back to 1 on both paths that load
 * a scene.
 */
using UnityEngine;
using System;

[Serializable]
public class MainMenu : MonoBehaviour
{
	public string firstSceneName;
	public Font mainMenuFont;
	public Transform background_explosion;
	public Transform background_explosion_big;
	public GUIText title;
	/// <summary>
	/// Counted with the scaled Time.deltaTime, so at the menu's timeScale of 0.2 the default 10
	/// takes about 50 real seconds.
	/// </summary>
	public float timeForStory = 10;
	/// <summary>
	/// Counted after timeScale is back to 1, so the default 2 is roughly 2 real seconds.
	/// </summary>
	public float timeForFading = 2;
	private bool showControl = false;
	private bool invert = false;
	/// <summary>
	/// Set when the inversion toggle is pressed; the next OnGUI call turns it back into showControl
	/// so the panel reopens with the new label.
	/// </summary>
	private bool redrawControl = false;
	private bool showMain = true;
	private bool showStory = false;
	/// <summary>
	/// Screen-space y of the story label's top edge, starting 500 pixels down and decreasing each
	/// frame while the story shows.
	/// </summary>
	private float storyText_y = 500;
	/// <summary>
	/// Taken from mainCamera in Start; Update uses it only once the story timer has run out, so
	/// mainCamera must carry a FadeInOut.
	/// </summary>
	private FadeInOut fadeScript;
	private string newGameString;
	private string controlString;
	private string intructionString;
	private string continueString;
	private string quitString;
	private string yInvertedString;
	private string yNotInvertedString;
	private string xInvertedString;
	private string invertAxisString;
	private string okString;
	/// <summary>
	/// Only the non-English branches in Start overwrite this, so for English the story shows
	/// whatever value is set on the component.
	/// </summary>
	public string introduction = "ENTER INTRO HERE";
	/// <summary>
	/// Used only for the scrolling story label; the buttons and control panel use the shared skin.
	/// </summary>
	public GUIStyle style;
	public GameObject mainCamera;
	
	public virtual void Start ()
	{
		// The menu runs at a fifth of normal speed, which slows the background explosions; it is
		// set back to 1 once the story runs out or a saved level loads.
		Time.timeScale = 0.2f;
		// A missing Invert key reads as 0, so the axis starts uninverted until the control panel
		// saves 1.
		if (PlayerPrefs.GetInt ("Invert") == 1) {
			invert = true;
		}
		fadeScript = (FadeInOut)mainCamera.GetComponent (typeof(FadeInOut));
		//choose the texts for the main menu depending on system language
		//--------------------------------------------------------------
		//French
		if (Application.systemLanguage == SystemLanguage.French) {
			// Only the first matching language applies, and any language not listed falls through
			// to the English texts. xInvertedString is not set in any branch.
			introduction = "La journée a été Juin 9, 2175.\n\nNotre planète a été attaquée\npar un ennemi hors de ce monde.\n\nToutes les villes devinrent poussière,\nla plupart des gens que je connais sont partis.\n\nTerre a envoyé un signal de détresse à\nautres colonies. Personne n\'est venu dans le temps.\n\nAujourd\'hui, nous sortons de notre monde natal.\nAvec ce qui reste de la main-espace,\nnous allons protéger les survivants.\n\nCeci est mon dernier devoir en tant que pilote,\nmon dernier jour sur Terre.";
			newGameString = "Commencer le Jeu";
			controlString = "Contrôles";
			continueString = "Continuer";
			quitString = "Quitter le jeu";
			intructionString = "Toucher la gauche pour déplacer\nTouchez droit de tirer\nInclinez dispositif pour faire pivoter";
			yInvertedString = "Axe Y inversé";
			yNotInvertedString = "Axe Y non inversé";
			invertAxisString = "Inverser l\'axe Y";
			okString = "Bien";
		} else {
			//German
			if (Application.systemLanguage == SystemLanguage.German) {
				introduction = "Der Tag war 9. Juni 2175.\n\nUnser Planet wurde\nvon einem Feind nicht von dieser Welt angegriffen.\n\nAlle Städte in Staub verwandelt,\nmeisten Leute die ich kenne, sind vorbei.\n\nErde geschickt ein Notsignal\nanderen Kolonien. Niemand kam in der Zeit.\n\nHeute verlassen wir unsere Heimat Welt.\nMit dem Rest der Hand-Raum,\nwir schützen die Überlebenden.\n\nDies ist meine letzte Pflicht als driver\nmein letzter Tag auf der Erde.";
				newGameString = "Neues Spiel";
				controlString = "Steuerung";
				continueString = "Fortsetzen";
				quitString = "Spiel Beenden";
				intructionString = "Berühren Sie links zu bewegen\nBerühren Sie rechts zu schießen\nKipp-Vorrichtung zum Drehen";
				yInvertedString = "Y-Achse invertiert";
				yNotInvertedString = "Y-Achse nicht invertiert";
				invertAxisString = "Y-Achse invertieren";
				okString = "OK";
			} else {
				//multi-language support for chinese
				if (Application.systemLanguage == SystemLanguage.Chinese) {
					introduction = "这一天是2175年6月9日。这个世界上的一个敌人攻击\n\n我们的星球。\n\n所有城市化为尘土，\n我知道大多数人都走了。\n\n地球\n其他殖民地发出了求救信号。没有人进来的时候。\n\n今天，我们离开了我们的家世界。\n与其他的手空间，\n我们将保护幸存者。\n\n这是我最后的职责，驱动程序\n我在地球上的最后一天。";
					newGameString = "新游戏";
					controlString = "控制";
					continueString = "继续";
					quitString = "离开游戏";
					intructionString = "触摸左移动\n轻触正确的拍摄\n倾斜装置旋转";
					yInvertedString = "Y轴反转";
					yNotInvertedString = "Y轴不倒";
					invertAxisString = "反转Y轴";
					okString = "行";
				} else {
					//Italian language
					if (Application.systemLanguage == SystemLanguage.Italian) {
						introduction = "La giornata era 9 giugno 2175.\n\nIl nostro pianeta è stato attaccato\nda un nemico fuori dal mondo.\n\nTutte le città ridotte in polvere,\nla maggior parte delle persone che conosco sono andati.\n\nTerra ha inviato un segnale di soccorso\naltre colonie. Nessuno è venuto nel tempo.\n\nOggi lasciamo il nostro mondo a casa.\ncon il resto della mano-spazio,\nproteggeremo i sopravvissuti.\n\nQuesto è il mio ultimo compito come pilota\nil mio ultimo giorno sulla Terra.";
						newGameString = "Nuovo Gioco";
						controlString = "Controlli";
						continueString = "Continuare";
						quitString = "Esci dal Gioco";
						intructionString = "Toccare a sinistra per spostare\nToccare diritto di sparare\nInclinare dispositivo per ruotare";
						yInvertedString = "Asse Y invertito";
						yNotInvertedString = "Asse Y non invertito";
						invertAxisString = "Inverti asse Y";
						okString = "Bene";
					} else {
						//Portuguese language
						if (Application.systemLanguage == SystemLanguage.Portuguese) {
							introduction = "O dia era 09 junho de 2175.\n\nNosso planeta foi atacado\n por um inimigo para fora deste mundo.\n\nTodas as cidades viraram pó,\nmaioria das pessoas que conheço se foram.\n\nTerra enviou um sinal de socorro colônias\noutros. Ninguém veio no tempo.\n\nHoje nós deixamos nossa terra natal.\ncom o resto da mão-espaço,\nvamos proteger os sobreviventes.\n\nEste é o meu último dever como motorista\nmeu último dia na Terra.";
							newGameString = "Novo Jogo";
							controlString = "Controles";
							continueString = "Continuar";
							quitString = "Sair do Jogo";
							intructionString = "Toque esquerda para mover\nToque direito de atirar\nInclinação dispositivo para rodar";
							yInvertedString = "Eixo Y invertido";
							yNotInvertedString = "Eixo Y não invertida";
							invertAxisString = "Inverter o eixo Y";
							okString = "OK";
						} else {
							//Spanish language
							if (Application.systemLanguage == SystemLanguage.Spanish) {
								introduction = "El día era 9 de junio 2175.\n\nNuestro planeta fue atacado\npor un enemigo fuera de este mundo.\n\nTodas las ciudades destruidas,\nla mayoría de la gente que conozco se han ido.\n\nTierra envió una señal de socorro\na otras colonias. Nadie llegó a tiempo.\n\nHoy dejamos nuestro mundo de origen.\ncon el resto de la flotilla,\nvamos a proteger a los supervivientes.\n\nEste es mi último deber como piloto\n mi último día en la Tierra.";
								newGameString = "Juego Nuevo";
								controlString = "Controles";
								continueString = "Continuar";
								quitString = "Salir de Juego";
								intructionString = "Toque a la izquierda para mover\nToque a la derecha para disparar\nInclinar el dispositivo para hacer girar";
								yInvertedString = "Eje Y invertida";
								yNotInvertedString = "Eje Y no invertido";
								invertAxisString = "Invertir eje Y";
								okString = "Aceptar";
							} else {
								//Russian language
								if (Application.systemLanguage == SystemLanguage.Russian) {
									introduction = "На следующий день был 9 июня 2175.\n\nНаша планета подверглась нападению\n по врагу из этого мира.\n\nВсе города превратились в пыль,\nбольшинство людей которых я знаю, нет.\n\nЗемли послал сигнал бедствия\nдругих колоний. Никто не пришел вовремя.\n\nСегодня мы покидаем наш дом мир.\nс остальной частью руки-пространстве,\n мы будем защищать оставшихся в живых.\n\nЭто мой последний долг водитель\n мой последний день на земле.";
									newGameString = "новая игра";
									controlString = "управления";
									continueString = "продолжать";
									quitString = "Выйти из игры";
									intructionString = "Нажмите влево для перемещения\nНажмите право стрелять\nНаклоните устройство для поворота";
									yInvertedString = "Y оси инвертировать";
									yNotInvertedString = "Y оси не инвертируются";
									invertAxisString = "Инверсия оси Y";
									okString = "хорошо";
								} else {
									//English language
									newGameString = "Start New Game";
									controlString = "Controls";
									continueString = "Continue";
									quitString = "Quit Game";
									intructionString = "TOUCH LEFT TO MOVE\nTOUCH RIGHT TO SHOOT\nTILT DEVICE TO ROTATE";
									yInvertedString = "Y AXIS INVERTED";
									yNotInvertedString = "Y AXIS NOT INVERTED";
									invertAxisString = "Invert Y-Axis (UP/DOWN)";
									okString = "OK";
								}
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Handles the background explosions, scrolls the story, and runs the two-stage countdown from
	/// story to fade to scene load.
	/// </summary>
	public virtual void Update ()
	{
		//this handles background explosions
		if (UnityEngine.Random.Range (0, 100) > 98) {
			// Random.Range with ints excludes the upper bound, so it returns 0 to 99 and only 99
			// passes: about one spawn in 100 frames. Positions span x and y from -15 to 14 and z
			// from 20 to 49.
			UnityEngine.Object.Instantiate (background_explosion, new Vector3 (UnityEngine.Random.Range (-15, 15), UnityEngine.Random.Range (-15, 15), UnityEngine.Random.Range (20, 50)), transform.rotation);
		}
		// This roll is independent of the one above, so a small and a big explosion can spawn in
		// the same frame.
		if (UnityEngine.Random.Range (0, 100) > 98) {
			UnityEngine.Object.Instantiate (background_explosion_big, new Vector3 (UnityEngine.Random.Range (-15, 15), UnityEngine.Random.Range (-15, 15), UnityEngine.Random.Range (20, 50)), transform.rotation);
		}
		//move story text from bottom to top if button is hit
		if (showStory) {
			// The step is per frame, not per second, so scrolling speed depends on frame rate. At
			// 60 fps over the default 50 real seconds, that is 3000 frames × 0.7 = 2100 pixels
			// upward from y = 500.
			storyText_y -= 0.7f;
		}
		//if duration for story has expired, fade out and load scene
		if (transitionStarted) {
			// Time.deltaTime is scaled, so while timeScale is 0.2 each real second removes only
			// 0.2 from the counter.
			timeForStory -= Time.deltaTime;
			if (!(timeForStory > 0)) {
				// Called on every frame of the fade window, not just once.
				fadeScript.fadeOut ();
				timeForFading -= Time.deltaTime;
				// Restoring the scale here makes the fade count run at normal speed and leaves the
				// loaded scene unslowed.
				Time.timeScale = 1;
				if (!(timeForFading > 0)) {
					//load first scene
					Application.LoadLevel (firstSceneName);
					// Clearing the flags stops the countdown from firing again. The timers are
					// reset to 6 and 2 for any later run of the story.
					showStory = false;
					transitionStarted = false;
					timeForStory = 6;
					timeForFading = 2;
				}
			}
		}
	}
	
	/// <summary>
	/// OnGUI can run several times per frame, so everything here is redrawn from the flags on each
	/// call.
	/// </summary>
	public virtual void OnGUI ()
	{
		// This changes the shared skin's box and button styles, so other GUI drawing that uses the
		// default skin also gets this font and size.
		GUI.skin.box.font = mainMenuFont;
		GUI.skin.box.fontSize = 20;
		GUI.skin.button.font = mainMenuFont;
		GUI.skin.button.fontSize = 20;
		//draw main menu
		if (showMain) {
			// Buttons sit 100 pixels left of centre and stack 75 apart. On an 800×600 screen their
			// tops are at y = 175, 250, 325 and 400, each 250×75.
			if (GUI.Button (new Rect (Screen.width / 2 - 100, Screen.height / 2 - 125, 250, 75), newGameString)) {
				// This only starts the story; transitionStarted is set from OnGUI while
				// showStory holds, and Update then counts down.
				showStory = true;
			}
			if (GUI.Button (new Rect (Screen.width / 2 - 100, Screen.height / 2 - 50, 250, 75), controlString)) {
				showControl = true;
			}
			// A missing key reads as 0, which hides Continue. Saved values 1 to 5 load the scene
			// Level_1 to Level_5, and any other nonzero value shows the button but loads nothing.
			int level = PlayerPrefs.GetInt ("Level_Save");
			if (level != 0) {
				if (GUI.Button (new Rect (Screen.width / 2 - 100, Screen.height / 2 + 25, 250, 75), continueString)) {
					if (level == 1) {
						// The menu runs at 0.2, so the scale is restored before the level loads.
						Time.timeScale = 1;
						Application.LoadLevel ("Level_1");
					} else {
						if (level == 2) {
							Time.timeScale = 1;
							Application.LoadLevel ("Level_2");
						} else {
							if (level == 3) {
								Time.timeScale = 1;
								Application.LoadLevel ("Level_3");
							} else {
								if (level == 4) {
									Time.timeScale = 1;
									Application.LoadLevel ("Level_4");
								} else {
									if (level == 5) {
										Time.timeScale = 1;
										Application.LoadLevel ("Level_5");
									}
								}
							}
						}
					}
				}
			}
			if (GUI.Button (new Rect (Screen.width / 2 - 100, Screen.height / 2 + 100, 250, 75), quitString)) {
				Application.Quit ();
			}
		}
		//for quit on android
		if (Input.GetKey (KeyCode.Escape)) {
			Application.Quit ();
		}
		//shows the story while the timer runs down
		if (showStory) {
			// showStory is never cleared here, so every OnGUI call hides the main buttons, hides
			// the title's object, and redraws the label at the current storyText_y.
			showMain = false;
			title.active = false;
			// The 510-pixel-wide label starts 250 pixels left of centre, so it sits roughly
			// centred.
			GUI.Label (new Rect (Screen.width / 2 - 250, storyText_y, 510, 550), introduction, style);
			// This is what starts the countdown in Update; pressing New Game alone does not.
			transitionStarted = true;
		}
		//if control has been changed, redraw control menu
		if (redrawControl) {
			redrawControl = false;
			showControl = true;
		}
		//Draw Control menu 
		if (showControl) {
			// The main buttons stay hidden until OK sets showMain again.
			showMain = false;
			// A 300×450 area whose top-left corner is 100 pixels left of and above the screen
			// centre.
			GUILayout.BeginArea (new Rect (Screen.width / 2 - 100, Screen.height / 2 - 100, 300, 450));
			GUILayout.Box (controlString);
			GUILayout.Label (intructionString);
			if (invert) {
				GUILayout.Label (yInvertedString);
			} else {
				GUILayout.Label (yNotInvertedString);
			}
			if (GUILayout.Button (invertAxisString, GUILayout.Height (75))) {
				if (invert) {
					// Saved to PlayerPrefs so that Start restores the choice next time the menu
					// opens.
					PlayerPrefs.SetInt ("Invert", 0);
					invert = false;
				} else {
					PlayerPrefs.SetInt ("Invert", 1);
					invert = true;
				}
				// The panel is closed for now and reopened through redrawControl on the next OnGUI
				// call, which then shows the updated inverted or not-inverted label.
				redrawControl = true;
				showControl = false;
			}
			if (GUILayout.Button (okString, GUILayout.Height (75))) {
				showControl = false;
				showMain = true;
			}
			GUILayout.EndArea ();
		}
	}

	public virtual void Main ()
	{
	}

	//Boolean to set start of transition to next level
	public bool transitionStarted;
	
}
