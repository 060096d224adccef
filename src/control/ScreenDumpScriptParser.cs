/*
 * Runs a screen-dump script in which each non-comment line, split on semicolons, drives the
 * external display library. For each line it loads an optional config folder, shows a display id,
 * applies subject values, list selections and key presses, then dumps the screen to a bitmap that
 * is moved to the line's destination. One shared instance keeps the base folder, language and last
 * config path across calls, and ParseScript must run first because it sets the base folder that
 * every relative path uses. Set GenerateCsv beforehand to also write string-length exports beside
 * the script.
 */
using System;
using System.IO;
using System.Threading;
using System.Text;
using System.Runtime.InteropServices;



namespace display_viewer.control
{
	/// <summary>
	/// Summary description for DumpScriptParser.
	/// </summary>
	public class ScreenDumpScriptParser
	{
		private static ScreenDumpScriptParser mInstance = null;
		/// <summary>
		/// Creates the instance on the first call and returns the same object afterwards, so state
		/// such as the last config path carries over between scripts.
		/// </summary>
		public static ScreenDumpScriptParser GetInstance()
		{
			if (mInstance == null)
			{
				mInstance = new ScreenDumpScriptParser();
			}

			return mInstance;
		}



		private ScreenDumpScriptParser()
		{
			mGenerateDisplayStringRelationsfile = false;
		}
			
		private int mLanguageId;
		private string mBaseFolder = "";
		private string mPreviousConfigPath = "";
		private readonly string mUnreferencedHelptext = "Unreferenced Helptext";
		private readonly string mRelationsExportFileName = "DisplayStrings.csv";
		private bool mGenerateDisplayStringRelationsfile;
		public bool GenerateCsv
		{
			set
			{
				mGenerateDisplayStringRelationsfile = value;
			}
		}

		public void ParseScript(string filename, int languageId)
			{
				try
				{
					mLanguageId = languageId;
					// Everything up to and including the last directory separator ("\\" on Windows)
					// is kept, so relative paths can be appended directly. A name with no
					// separator gives LastIndexOf -1, so the base folder becomes empty.
					mBaseFolder = filename.Substring(0, filename.LastIndexOf(Path.DirectorySeparatorChar)+1);
					display_viewer.com.PCMRDLL.SetLanguage(mLanguageId);


					LoadFile(filename);
				}
				catch (Exception e)
				{
					throw new System.Exception("Failed to parse screen dump script. "
						+ Environment.NewLine + e.Message, e);
				}
		}

		#region loadFile
		private void LoadFile(string filename)
		{
			using (StreamReader fileReader = new StreamReader(filename))
			{
		
				try 
				{
					string line;
					bool firstLine = true;
					while ((line = fileReader.ReadLine()) != null)
					{
						// Lines starting with "#" and empty lines are skipped and do not clear
						// firstLine, nor do "@" lines, which save no screen.
						if (!line.StartsWith("#") && line.Length != 0)
						{
							if (line.ToUpper().StartsWith("<STOP>"))
							{
								break;
							}
							else if (line.ToUpper().StartsWith("<DATE+LANG>"))
							{
								string newString = DateTime.Now.ToString("dd-MM-yyyy")+" "+Texts.GetLanguageName(mLanguageId);
								line = line.Replace("<DATE+LANG>", newString);
							}
							ParseLine(line, firstLine);
							// firstLine stays true only through leading "@" lines, so the first
							// line that saves a screen still gets true. Example: "@a;1",
							// "x.bmp;2", "y.bmp;3" pass true, true, false.
							firstLine = firstLine && line.StartsWith("@");
						}
					}

					// Runs after the loop ends, including after <STOP>, and adds the
					// unreferenced-helptext export to the same CSV.
					if (mGenerateDisplayStringRelationsfile)
					{
						string exportFilePath = mBaseFolder + mRelationsExportFileName;
						display_viewer.com.PCMRDLL.ExportStringLengthsAdvanced(exportFilePath, mUnreferencedHelptext, false, true);
					}
				}
				finally
				{
					fileReader.Close();
				}
			}
		}
		#endregion loadFile


		#region parseLine
		/// <summary>
		/// Fields are destination;displayId;config;subject;value;... and fewer than two fields or a
		/// non-numeric id throws, which ParseScript wraps.
		/// </summary>
		private void ParseLine(string line, bool firstLine)
		{
			string[] lineSplit = line.Split(';');

			string destination = lineSplit[0];
			bool noScreenDumpSave = destination.StartsWith("@");
			int displayId = int.Parse(lineSplit[1]);

			string config = "";
			if (lineSplit.Length > 2)
			{
				config = lineSplit[2].Trim();
			}

			// A destination without a drive colon is treated as relative, e.g. "out\a.bmp" with
			// base "C:\s\" becomes "C:\s\out\a.bmp".
			if (destination.IndexOf(":") == -1)
			{
				destination = mBaseFolder + destination;
			}

		
			// A destination with no separator at all makes LastIndexOf return -1 and Substring
			// throw.
			DirectoryInfo dir = new DirectoryInfo(destination.Substring(0, destination.LastIndexOf(Path.DirectorySeparatorChar)));

			if (!dir.Exists && noScreenDumpSave == false)
			{
				dir.Create();
			}
			

			LoadConfig(config);

			display_viewer.com.PCMRDLL.LoadDisplayId(displayId);

			// Pairs start at index 3: eight fields give (8 - 3) / 2 = 2 pairs, at indices 3/4 and
			// 5/6, and a lone trailing field is ignored.
			int numberOfSubjetsValues = (lineSplit.Length - 3) / 2;
			for (int i = 1; i <= numberOfSubjetsValues; i++)
			{
				int subjectIndex = 1+(i*2);
				int valueIndex = subjectIndex+1;
				
				// A "#" in either field ends pair processing, so the rest of the line acts as a
				// comment.
				if (lineSplit[subjectIndex].IndexOf("#") != -1
					|| lineSplit[valueIndex].IndexOf("#") != -1)
				{
					break;
				}

				if (lineSplit[subjectIndex].Length > 0 && lineSplit[valueIndex].Length > 0)
				{
					if (lineSplit[subjectIndex].ToLower().Equals("select"))
					{
						display_viewer.com.PCMRDLL.SelectListViewItem(int.Parse(lineSplit[valueIndex]));
					}
					else if (lineSplit[subjectIndex].ToLower().Equals("key"))
					{
						ProcessKey(lineSplit[valueIndex]);
					}
					else
					{
						// GetBytes does not add a byte order mark, and because throwing is turned
						// off, invalid characters are replaced instead of raising an exception.
						UTF8Encoding encoding = new UTF8Encoding(true, false);
						byte[] buffer = encoding.GetBytes(lineSplit[valueIndex]);
						display_viewer.com.PCMRDLL.SetSubjectValue(int.Parse(lineSplit[subjectIndex]), buffer);
					}
				}
			}

			
			//Dump Display
			if (noScreenDumpSave == false)
			{
				display_viewer.com.PCMRDLL.DumpCurrentDisplay();

				// The library writes its dump as 0000.bmp in the application folder. Moving it
				// replaces any file already at the destination, and a missing dump throws.
				string defaultFilename = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "0000.bmp";
				FileInfo fi1 = new FileInfo(defaultFilename);
				FileInfo fi2 = new FileInfo(destination);

				if (fi1.Exists)
				{
					if (fi2.Exists)
					{
						fi2.Delete();
					}
					fi1.MoveTo(destination);
				}
				else
				{
					throw new System.Exception(defaultFilename + " not found");
				}

				if (mGenerateDisplayStringRelationsfile)
				{
					string schematicsFilename = destination.Substring(destination.LastIndexOf(Path.DirectorySeparatorChar) + 1);
					string relationsFilePath = mBaseFolder + mRelationsExportFileName;
					display_viewer.com.PCMRDLL.ExportStringLengthsAdvanced(relationsFilePath, schematicsFilename, firstLine, true);
				}
			}
			else
			{
				//Exporting the display DLL, needs a short pause to perform correctly
				Thread.Sleep(1500);
			}
		}
		#endregion parseLine



		#region Process Internal Script Commands
		/// <summary>
		/// The value has the form "name.count", e.g. "down.3" presses Down three times 100 ms
		/// apart; unknown names send nothing and a non-numeric count throws.
		/// </summary>
		private void ProcessKey(string keyStr)
		{
			string[] split = keyStr.Split('.');

			int repeats = 1;
			if (split.Length > 1)
			{
				repeats = int.Parse(split[1]);
			}


			int keyCode = 0;
			switch (split[0].ToLower())
			{
				
				case "up":
					keyCode = (int)TestManager.CuKeys.Up;
					break;
				case "down":
					keyCode = (int)TestManager.CuKeys.Down;
					break;
				case "home":
					keyCode = (int)TestManager.CuKeys.Home;
					break;
				case "ok":
					keyCode = (int)TestManager.CuKeys.Ok;
					break;
				case "esc":
					keyCode = (int)TestManager.CuKeys.Esc;
					break;
				case "right":
					keyCode = (int)TestManager.CuKeys.Next;
					break;
				case "help":
					keyCode = (int)TestManager.CuKeys.Question;
					break;
				case "plus":
					keyCode = '+';
					break;
				case "minus":
					keyCode = '-';
					break;
				default:
					keyCode = 0;
					break;
			}

			if (keyCode != 0)
			{
				for (int i = 0; i < repeats; i++)
				{
					display_viewer.com.PCMRDLL.KeyPress(keyCode);
					Thread.Sleep(100);
				}
			}
		}

		private void LoadConfig(string config)
		{
			if (config.Length == 0)
			{
				return;
			}

			string configPath = mBaseFolder + config;

			DirectoryInfo dir = new DirectoryInfo(configPath);
			if (!dir.Exists)
			{
				throw new System.Exception("Config folder not found: " + configPath);
			}

			// A repeated config folder is not reloaded, though it must still exist.
			if (configPath.Equals(mPreviousConfigPath))
			{
				return;
			}

			mPreviousConfigPath = configPath;


			if (!configPath.EndsWith("\\"))
			{
				configPath = configPath+"\\";
			}

			display_viewer.com.PCMRDLL.LoadFlashFilesFromFolder(configPath);

			//Wait for message
			int timeout = 100;
			// Polls every 20 ms; the counter starts at 100 and throws once it goes below zero,
			// after 101 waits, about two seconds.
			IntPtr msgPointer = IntPtr.Zero;
			while ((msgPointer = display_viewer.com.PCMRDLL.GetMessageFromCu361()) == IntPtr.Zero)
			{
				Thread.Sleep(20);
				timeout--;
				if (timeout < 0)
				{
					throw new System.Exception("Timeout waiting for config to load.");
				}
			}

			string msg = Marshal.PtrToStringAnsi(msgPointer);
			Marshal.FreeBSTR(msgPointer);

			// The reply must contain "success" (case-sensitive); otherwise its text and the path
			// are thrown.
			if (msg.IndexOf("success") == -1)
			{
				throw new System.Exception(msg+" "+ configPath);
			}

			// The language is set again once the new config files have loaded.
			display_viewer.com.PCMRDLL.SetLanguage(mLanguageId);
		}
		#endregion Process Internal Script Commands
	}
}
