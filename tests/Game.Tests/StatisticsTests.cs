/*
 * Tests the statistics screen, its reset, the saved language and quality, the sound switches and
 * the stats a round updates. Most tests boot, answer the first prompt with a quality button and
 * press menu buttons through ShopTests._Touch. _Round skips the UI and sends START_GAME, some
 * ROTATE events, a Height and END_GAME straight through the EventManager. The save is checked as
 * raw text by _SavedVar, and the language files are compared by their key ids.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests {
	public class StatisticsTests : GameTest {
		private static float _Stat(string varName) {
			return Singleton<VarManager>.Instance.GetVar<float>(varName);
		}

		/// <summary>
		/// Height is set after the rotates and before END_GAME.
		/// </summary>
		private static void _Round(int rotates, float height) {
			EventManager events = Singleton<EventManager>.Instance;
			events.DispatchEvent(new GameEvent(GameEvent.START_GAME));
			for(int i = 0; i < rotates; i++) {
				events.DispatchEvent(new GameEvent(GameEvent.ROTATE));
			}
			Singleton<VarManager>.Instance.SetVar<float>("Height", height);
			events.DispatchEvent(new GameEvent(GameEvent.END_GAME));
		}

		private static VarManager _vars {
			get { return Singleton<VarManager>.Instance; }
		}

		private static void _Touch(string name) {
			ShopTests._Touch(name);
		}

		/// <summary>
		/// Returns the text between the first '&gt;' and the last '&lt;' of the first line naming
		/// the var; for &lt;Var name="Coins" type="int"&gt;0&lt;/Var&gt; that is "0". It returns
		/// null when no line matches and reads one Var per line.
		/// </summary>
		private static string _SavedVar(string dataPath, string varName) {
			foreach(string line in System.IO.File.ReadAllLines(System.IO.Path.Combine(dataPath, "SaveData.xml"))) {
				if(line.Contains("name=\"" + varName + "\"")) {
					return line.Substring(line.IndexOf('>') + 1, line.LastIndexOf('<') - line.IndexOf('>') - 1);
				}
			}
			return null;
		}

		[Fact]
		public void TheStatisticsShowTheStatsAndResetKeepsOnlyTheSettingsFlags() {
			Boot();
			_Touch("HighButton");
			_vars.SetVar<int>("Coins", 5000);
			// 3725 seconds is 1 hour, 2 minutes and 5 seconds, so the Time played row shows
			// 1:02:05.
			_vars.SetVar<float>("TimePlayed_Total", 3725f);
			_Touch("StatisticsButton");
			Engine.RunSeconds(1f);
			Assert.Equal("MENU", Singleton<StateManager>.Instance.state);
			string timePlayed = null;
			// The row is found by the text of its ItemName label.
			foreach(StatisticsItemRenderer row in Object.FindObjectsOfType<StatisticsItemRenderer>()) {
				if(row.transform.Find("ItemName").GetComponent<UILabel>().text == "Time played") {
					timePlayed = row.transform.Find("ItemDescription").GetComponent<UILabel>().text;
				}
			}
			Assert.Equal("1:02:05", timePlayed);

			// Dutch is chosen before the reset so the test can check what the reset keeps. Coins
			// and time played go to 0, while SELECTED_LANGUAGE and QUALITY_POPUP_SHOWN stay, both
			// in memory and in the saved file.
			_Touch("LanguageButton");
			Engine.RunSeconds(1f);
			_Touch("ButtonNL");
			Engine.RunSeconds(1f);
			_Touch("ResetButton");
			_Touch("ButtonYes");
			Engine.RunSeconds(1f);
			Assert.Equal("START", Singleton<StateManager>.Instance.state);
			Assert.Null(GameObject.Find("Statistics"));
			Assert.Equal(0, _vars.GetVar<int>("Coins"));
			Assert.Equal(0f, _vars.GetVar<float>("TimePlayed_Total"));
			Assert.Equal("nl", _vars.GetVar<string>("SELECTED_LANGUAGE"));
			Assert.True(_vars.GetVar<bool>("QUALITY_POPUP_SHOWN"));
			Assert.Equal("0", _SavedVar(dataPath, "Coins"));
			Assert.Equal("nl", _SavedVar(dataPath, "SELECTED_LANGUAGE"));
			Assert.Empty(Engine.Errors);
		}

		// a language that lacks an id shows "%ID%" in its place
		[Fact]
		public void TheSevenLanguagesHoldTheSameIds() {
			// Each language is compared with English both ways: SymmetricExceptWith leaves the ids
			// found on only one side. Each is listed with its language, so one failure names them
			// all.
			HashSet<string> english = _LanguageIds("en");
			List<string> differences = new List<string>();
			foreach(string language in new string[] { "nl", "de", "fr", "it", "es", "pt" }) {
				HashSet<string> ids = _LanguageIds(language);
				ids.SymmetricExceptWith(english);
				foreach(string id in ids) {
					differences.Add(language + ": " + id);
				}
			}
			Assert.Empty(differences);
		}

		private static HashSet<string> _LanguageIds(string language) {
			HashSet<string> ids = new HashSet<string>();
			// Loads Resources/Language/<language> as a TextAsset and collects the value of every
			// key element; duplicate ids collapse in the set.
			foreach(XElement key in XDocument.Parse(((TextAsset)Resources.Load("Language/" + language)).text).Descendants("key")) {
				ids.Add(key.Value);
			}
			return ids;
		}

		[Fact]
		public void ResetAnsweredNoKeepsEverything() {
			Boot();
			_Touch("HighButton");
			_vars.SetVar<int>("Coins", 5000);
			_Touch("StatisticsButton");
			Engine.RunSeconds(1f);
			_Touch("ResetButton");
			// Answering no keeps the 5000 coins, the MENU state and the one open popup.
			_Touch("ButtonNo");
			Engine.RunSeconds(1f);
			Assert.Equal(5000, _vars.GetVar<int>("Coins"));
			Assert.Equal("MENU", Singleton<StateManager>.Instance.state);
			Assert.Equal(1, Singleton<PopupManager>.Instance.openPopupCount);
		}

		[Fact]
		public void LanguageAndQualityAreSavedSettings() {
			Boot();
			// LowButton answers the first prompt, and HighButton on the statistics screen turns
			// HIGH_QUALITY back on. Choosing German changes START_TEXT_1 at once.
			_Touch("LowButton");
			Assert.False(_vars.GetVar<bool>("HIGH_QUALITY"));
			_Touch("StatisticsButton");
			Engine.RunSeconds(1f);
			_Touch("HighButton");
			Assert.True(_vars.GetVar<bool>("HIGH_QUALITY"));
			_Touch("LanguageButton");
			Engine.RunSeconds(1f);
			_Touch("ButtonDE");
			Assert.Equal("Tippe, um", Singleton<LanguageManager>.Instance.GetById("START_TEXT_1"));

			// After a restart no quality prompt opens, language and quality come back from the
			// save, and the start screen's drifting message shows the German text.
			Engine.Reset();
			Boot();
			Assert.Equal(0, Singleton<PopupManager>.Instance.openPopupCount);
			Assert.Equal("de", _vars.GetVar<string>("SELECTED_LANGUAGE"));
			Assert.True(_vars.GetVar<bool>("HIGH_QUALITY"));
			Assert.Equal("Tippe, um", ((DriftingMessagePanel)Object.FindObjectOfType(typeof(DriftingMessagePanel))).message1Label.text);
		}

		[Fact]
		public void TheMusicSwitchSilencesAndRestoresTheMusic() {
			Boot();
			// Turning music off sets the music source's volume to 0, and turning it on again
			// raises it. With sound effects off, PlayClip returns null.
			AudioSource music = GameObject.Find("music").audio;
			Assert.True(music.isPlaying);
			_Touch("MusicButton");
			Engine.RunSeconds(1f);
			Assert.False(_vars.GetVar<bool>("MUSIC_ON"));
			Assert.Equal(0f, music.volume);
			_Touch("MusicButton");
			Engine.RunSeconds(1f);
			Assert.True(_vars.GetVar<bool>("MUSIC_ON"));
			Assert.True(music.volume > 0f);

			_Touch("SoundButton");
			Assert.False(_vars.GetVar<bool>("SFX_ON"));
			Assert.Null(Singleton<AudioManager>.Instance.PlayClip("SFX_UI_ERROR"));
		}

		[Fact]
		public void ARoundUpdatesInGameTotalAndBestValues() {
			Boot();
			// The first round, with 3 rotates, sets the round, total and best rotates to 3. Its
			// score becomes the best in game, overall, for WORLD_1, and the new best.
			_Round(3, 10f);
			Assert.Equal(3, Singleton<VarManager>.Instance.GetVar<int>("Rotates"));
			Assert.Equal(3f, _Stat("Rotates_Total"));
			Assert.Equal(3f, _Stat("Rotates_MaxOverall"));
			float score = _Stat("Score_MaxInGame");
			Assert.True(score > 0f);
			Assert.Equal(score, _Stat("Score_MaxOverall"));
			Assert.Equal(score, _Stat("WORLD_1Score_MaxOverall"));
			Assert.Equal(score, _Stat("Score_NewMaxOverall"));

			// A second round with 1 rotate and a lower height adds to the totals (4 rotates) but
			// leaves the bests. Score_NewMaxOverall falls to 0, since no new best was set.
			_Round(1, 5f);
			Assert.Equal(1, Singleton<VarManager>.Instance.GetVar<int>("Rotates"));
			Assert.Equal(4f, _Stat("Rotates_Total"));
			Assert.Equal(3f, _Stat("Rotates_MaxOverall"));
			Assert.Equal(score, _Stat("Score_MaxOverall"));
			Assert.Equal(0f, _Stat("Score_NewMaxOverall"));
			Assert.True(_Stat("Score_Total") > score);
			Assert.Empty(Engine.Errors);
		}
	}
}
