/*
 * Main window that hosts the game. The constructor builds the Jeu object from the window and panel
 * geometry and applies the saved options from the ini file. Main then shows the window, creates
 * the Direct3D device on the 800×600 panel and the DirectSound device, and starts the message
 * loop. Each OnPaint advances the game by the current or captured framerate, draws through a
 * sprite and invalidates the window again, which keeps painting continuously. Window, panel,
 * mouse, keyboard and menu events are passed on to Jeu, and every option change updates its menu
 * check mark and is written back to the ini file.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectSound ;	// Pour le son
using Device = Microsoft.DirectX.Direct3D.Device;

namespace JalviLia
{
	///<summary>
	/// Interface du jeu
	///</summary>
	public class FormJalviLia : System.Windows.Forms.Form
	{
		/// <summary>
		/// Floor for a captured framerate: a value loaded from the ini must be at least this, and a
		/// capture from the menu must be strictly above it.
		/// </summary>
		private const	int		_FRAMERATE_MINIMUM = 20;
		private const	string	_FICHIER_INI = "Jalvilia.ini";
		private const	string	_SECTION_INI = "PARAMETRES";


		private PresentParameters						_presentParams;
		private Device									_device;
		private Microsoft.DirectX.DirectSound.Device	_soundDevice;
		private BufferDescription						_bufferDescription;
		private Assembly								_asm;
		private ResourceManager							_rm;

		/// <summary>
		/// Frames are counted over one-second windows: _framerateCalcule counts the current window,
		/// _lastFramerate keeps the last finished count, and _lastTick marks the window start. A
		/// non-zero _framerateCapture replaces the measured rate in game updates.
		/// </summary>
		private int										_framerate, _framerateCapture,
														_framerateCalcule, _lastFramerate,
														_lastTick;

		/// <summary>
		/// Chosen from the ini in the constructor, before InitializeGraphics reads it to set the
		/// presentation interval.
		/// </summary>
		private bool									_affichageImmediat;
		private						Jeu					_jeu;
		private System.Windows.Forms.Panel				panel;
		private System.Windows.Forms.MenuItem			menuQuitter;
		private System.Windows.Forms.MenuItem			menuCapturerFramerate;
		private System.Windows.Forms.MenuItem			menuAPropos;
		private System.Windows.Forms.MenuItem			menuPause;
		private System.Windows.Forms.MenuItem			menuMusique;
		private System.Windows.Forms.MenuItem			menuSons;
		private System.Windows.Forms.MainMenu			mainMenu;
		private System.Windows.Forms.MenuItem			menuFichier;
		private System.Windows.Forms.MenuItem			menuOptions;
		private System.Windows.Forms.MenuItem			menuHelp;
		private System.Windows.Forms.MenuItem			menuImagesDeFond;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuItem menuAffichage;
		private System.Windows.Forms.MenuItem menuFrequence;
		private System.Windows.Forms.MenuItem menuImmediat;

		private IniFile									_fichierIni;


		///<summary>
		/// Constructeur de la classe
		///</summary>
		public FormJalviLia()
		{
			InitializeComponent();
			// Mono rescales the designer sizes to its own default font, which would stretch the
			// 800×600 panel.
			AutoScale = false;

			_asm = Assembly.GetExecutingAssembly();
			_rm = new ResourceManager("JalviLia.JalviLia", _asm);

			SetStyle(ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint, false);
			Text = "JalviLia";

			// Jeu is given the window and panel positions and the panel size, so it works in panel
			// coordinates; the location-changed handlers below keep these positions current.
			_jeu = new Jeu(Location.X, Location.Y, panel.Location.X, panel.Location.Y, panel.Size.Width, panel.Size.Height, _rm);
            _jeu.ErreurMusique += new EventHandler(jeu_ErreurMusique);

			_fichierIni = new IniFile(_FICHIER_INI);
			// Loading the settings calls the Choix methods, which also save the ini, so a missing
			// or unrecognised value is written back in its normalised form.
			ChargerFichierIni();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Code généré par le Concepteur Windows Forms
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormJalviLia));
			this.panel = new System.Windows.Forms.Panel();
			this.mainMenu = new System.Windows.Forms.MainMenu(this.components);
			this.menuFichier = new System.Windows.Forms.MenuItem();
			this.menuQuitter = new System.Windows.Forms.MenuItem();
			this.menuOptions = new System.Windows.Forms.MenuItem();
			this.menuCapturerFramerate = new System.Windows.Forms.MenuItem();
			this.menuPause = new System.Windows.Forms.MenuItem();
			this.menuMusique = new System.Windows.Forms.MenuItem();
			this.menuSons = new System.Windows.Forms.MenuItem();
			this.menuImagesDeFond = new System.Windows.Forms.MenuItem();
			this.menuAffichage = new System.Windows.Forms.MenuItem();
			this.menuFrequence = new System.Windows.Forms.MenuItem();
			this.menuImmediat = new System.Windows.Forms.MenuItem();
			this.menuHelp = new System.Windows.Forms.MenuItem();
			this.menuAPropos = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// panel
			// 
			this.panel.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.panel.Location = new System.Drawing.Point(100, 60);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(800, 600);
			this.panel.TabIndex = 0;
			this.panel.LocationChanged += new System.EventHandler(this.Panel_LocationChanged);
			this.panel.Click += new System.EventHandler(this.Panel_Click);
			this.panel.DoubleClick += new System.EventHandler(this.Panel_DoubleClick);
			this.panel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Panel_MouseMove);
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuFichier,
																					 this.menuOptions,
																					 this.menuHelp});
			// 
			// menuFichier
			// 
			this.menuFichier.Index = 0;
			this.menuFichier.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.menuQuitter});
			this.menuFichier.Text = "&Fichier";
			// 
			// menuQuitter
			// 
			this.menuQuitter.Index = 0;
			this.menuQuitter.Text = "&Quitter";
			this.menuQuitter.Click += new System.EventHandler(this.MenuQuitter_Click);
			// 
			// menuOptions
			// 
			this.menuOptions.Index = 1;
			this.menuOptions.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.menuCapturerFramerate,
																						this.menuPause,
																						this.menuMusique,
																						this.menuSons,
																						this.menuImagesDeFond,
																						this.menuAffichage});
			this.menuOptions.Text = "&Options";
			// 
			// menuCapturerFramerate
			// 
			this.menuCapturerFramerate.Index = 0;
			this.menuCapturerFramerate.Text = "&Capturer Framerate";
			this.menuCapturerFramerate.Click += new System.EventHandler(this.MenuCapturerFramerate_Click);
			// 
			// menuPause
			// 
			this.menuPause.Index = 1;
			this.menuPause.Text = "&Pause";
			this.menuPause.Click += new System.EventHandler(this.MenuPause_Click);
			// 
			// menuMusique
			// 
			this.menuMusique.Checked = true;
			this.menuMusique.Index = 2;
			this.menuMusique.Text = "&Musique";
			this.menuMusique.Click += new System.EventHandler(this.MenuMusique_Click);
			// 
			// menuSons
			// 
			this.menuSons.Checked = true;
			this.menuSons.Index = 3;
			this.menuSons.Text = "&Sons";
			this.menuSons.Click += new System.EventHandler(this.MenuSons_Click);
			// 
			// menuImagesDeFond
			// 
			this.menuImagesDeFond.Checked = true;
			this.menuImagesDeFond.Index = 4;
			this.menuImagesDeFond.Text = "&Images de fond";
			this.menuImagesDeFond.Click += new System.EventHandler(this.MenuImagesDeFond_Click);
			// 
			// menuAffichage
			// 
			this.menuAffichage.Index = 5;
			this.menuAffichage.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.menuFrequence,
																						  this.menuImmediat});
			this.menuAffichage.Text = "&Affichage";
			// 
			// menuFrequence
			// 
			this.menuFrequence.Checked = true;
			this.menuFrequence.Index = 0;
			this.menuFrequence.Text = "&Synchronisé avec la fréquence de l\'écran";
			this.menuFrequence.Click += new System.EventHandler(this.MenuFrequence_Click);
			// 
			// menuImmediat
			// 
			this.menuImmediat.Index = 1;
			this.menuImmediat.Text = "&Immédiat";
			this.menuImmediat.Click += new System.EventHandler(this.MenuImmediat_Click);
			// 
			// menuHelp
			// 
			this.menuHelp.Index = 2;
			this.menuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuAPropos});
			this.menuHelp.Text = "&?";
			// 
			// menuAPropos
			// 
			this.menuAPropos.Index = 0;
			this.menuAPropos.Text = "&A propos";
			this.menuAPropos.Click += new System.EventHandler(this.MenuAPropos_Click);
			// 
			// FormJalviLia
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(992, 716);
			this.Controls.Add(this.panel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu;
			this.MinimumSize = new System.Drawing.Size(1000, 750);
			this.Name = "FormJalviLia";
			this.Text = "JalviLia";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Closed += new System.EventHandler(this.FormJalviLia_Closed);
			this.LocationChanged += new System.EventHandler(this.FormJalviLia_LocationChanged);
			this.Click += new System.EventHandler(this.Panel_Click);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormJalviLia_KeyDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormJalviLia_MouseMove);
			this.ResumeLayout(false);

		}
		#endregion

		///<summary>
		/// Point d'entrée du jeu
		///</summary>
		[STAThread]
		public static void Main()
		{
			// The form is shown before the device is created on its panel, and sounds come after
			// graphics; Application.Run then drives the repaint loop until the window closes.
			using(FormJalviLia frm = new FormJalviLia())
			{
				frm.Show();
				frm.InitializeGraphics();
				frm.InitializeSounds();
				Application.Run(frm);
			}
			Application.Exit();
		}


		///<summary>
		/// Choix du mode graphique DirectX et création du device DirectX
		///</summary>
		private void InitializeGraphics()
		{
			try
			{
				_presentParams				= new PresentParameters();
				_presentParams.Windowed		= true;
				_presentParams.SwapEffect	= SwapEffect.Discard;
				_presentParams.BackBufferFormat = Format.Unknown;
				_presentParams.AutoDepthStencilFormat	= DepthFormat.D16;
				_presentParams.EnableAutoDepthStencil	= true;

				// Immediate presents frames without waiting for the screen refresh, so the
				// framerate can go above the refresh rate; One waits for one refresh per frame.
				if(_affichageImmediat)
				{
					_presentParams.PresentationInterval		= PresentInterval.Immediate;
				}
				else
				{
					_presentParams.PresentationInterval		= PresentInterval.One;
				}

				_device = new Device(	Manager.Adapters.Default.Adapter, DeviceType.Hardware, panel,
										CreateFlags.SoftwareVertexProcessing, _presentParams);

				// The handler is registered before the first explicit call, so later Reset calls,
				// such as those from the display menu items, restore the render states and reload
				// the textures.
				_device.DeviceReset += new EventHandler(this.OnResetDevice);

				OnResetDevice(_device, null);
			}
			catch(DirectXException)
			{
				// Without a device nothing can be drawn, so the window is hidden before it paints, and
				// the game says so and ends.
				Hide();
				MessageBox.Show("Impossible de créer le device Direct3D.", "JalviLia", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Environment.Exit(1);
			}
		}

		///<summary>
		/// Création du device son
		///</summary>
		private void InitializeSounds()
		{
			// When DirectSound cannot be set up, the exception is swallowed and the game goes on
			// without Jeu's sound being initialised.
			try
			{
				//***************	INITIALISATION DES SONS   **************

				_soundDevice = new  Microsoft.DirectX.DirectSound.Device();

				// Priority cooperative level needs a window; the form itself is passed.
				_soundDevice.SetCooperativeLevel(this, CooperativeLevel.Priority);

				// Description du buffer de son
				_bufferDescription = new BufferDescription();
				_bufferDescription.ControlVolume	= true;
				_bufferDescription.ControlPan		= true;
				_bufferDescription.ControlFrequency	= true;
				_bufferDescription.GlobalFocus		= true;

				_jeu.InitialiserSon(_soundDevice, _bufferDescription);
			}
			catch(SoundException)
			{
			}
		}

		///<summary>
		/// Actions exécutées lors de la création d'un device DirectX
		///</summary>
		public void OnResetDevice(object sender, EventArgs e)
		{
			// The sender must be the Direct3D device: the event passes it, and InitializeGraphics
			// passes _device directly.
			Device device = (Device) sender;

			// Sprites are drawn in 2D, so culling, lighting and depth testing are turned off.
			device.RenderState.CullMode		= Cull.None;
			device.RenderState.Lighting		= false;
			device.RenderState.ZBufferEnable	= false;
			device.SetCursor(Cursor, false);

			ChargerTexture();
		}

		///<summary>
		/// Chargement des textures du jeu
		///</summary>
		public void ChargerTexture()
		{
			_jeu.ChargerTexture(_device);
		}

		///<summary>
		/// Affichage du jeu
		///</summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			// The counter is advanced once per paint, so the value returned is frames painted
			// during the previous second.
			_framerate = CalculerFramerate();
			if(_framerateCapture != 0)
			{
				// With a captured rate, game movement is computed as though that many frames ran
				// each second, whatever the real rate; the title shows both numbers.
				_jeu.CalculerPositions(_device, _framerateCapture);
				this.Text = "JalviLia (" + _framerate.ToString() + " images/s, capturé à " + _framerateCapture.ToString() + ")";
			}
			else
			{
				_jeu.CalculerPositions(_device, _framerate);
				this.Text = "JalviLia (" + _framerate.ToString() + "  images/s)";
			}

			Render();
			// Invalidating at the end of every paint queues the next paint at once, which forms
			// the game loop.
			this.Invalidate();
		}

		///<summary>
		/// Rendu du jeu
		///</summary>
		private void Render()
		{
			// Only the colour target is cleared; the depth buffer is left alone since depth
			// testing is disabled.
			_device.Clear(ClearFlags.Target, Color.Black, 1.0f, 0);
			_device.BeginScene();

			// A new sprite is created and disposed every frame; alpha blending lets the textures'
			// transparent texels show what lies under them.
			using(Sprite s = new Sprite(_device))
			{
				s.Begin(SpriteFlags.AlphaBlend);
				_jeu.Dessiner(s);
				s.End();
			}

			_device.EndScene();
			_device.Present();
		}

		///<summary>
		/// Calcul du framerate actuel
		///</summary>
		public int CalculerFramerate()
		{
			// At the first call _lastTick is zero, so the first window closes at once and reports
			// 0. Example: if 60 paints happen within one second, each call in the next second
			// returns 60.
			if(Environment.TickCount - _lastTick >= 1000)
			{
				_lastFramerate		= _framerateCalcule;
				_framerateCalcule	= 0;
				_lastTick			= Environment.TickCount;
			}

			_framerateCalcule++;
			return _lastFramerate;
		}


		///<summary>
		/// Chargement du fichier ini
		///</summary>
		private void ChargerFichierIni()
		{
			// Musique
			string	chaineMusique	= _fichierIni.GetValue(_SECTION_INI, "MUSIQUE");
			// An empty value, which is what a missing key yields here, counts as ON; any other
			// text than ON turns music off. The same rule applies to sounds and background images.
			if(chaineMusique == "" || chaineMusique == "ON")
			{
				ChoixMusique(true);
			}
			else
			{
				ChoixMusique(false);
			}

			// Sons
			string	chaineSons		= _fichierIni.GetValue(_SECTION_INI, "SONS");
			if(chaineSons == "" || chaineSons == "ON")
			{
				ChoixSons(true);
			}
			else
			{
				ChoixSons(false);
			}

			// Images de fond
			string	chaineImages	= _fichierIni.GetValue(_SECTION_INI, "IMAGES");
			if(chaineImages == "" || chaineImages == "ON")
			{
				ChoixImagesDeFond(true);
			}
			else
			{
				ChoixImagesDeFond(false);
			}

			// Framerate de capture
			string	chaineFramerate	= _fichierIni.GetValue(_SECTION_INI, "FRAMERATE_CAPTURE");
			try
			{
				// A missing, non-numeric or too-low value lands in the catch, which turns capture
				// off. For example, 15 is rejected and 30 is kept.
				int		intFramerate	= int.Parse(chaineFramerate);

				if(intFramerate >= _FRAMERATE_MINIMUM)
				{
					_framerateCapture				= intFramerate;
					menuCapturerFramerate.Checked	= true;
				}
				else
				{
					throw new Exception();
				}
			}
			catch(Exception)
			{
				_framerateCapture				= 0;
				menuCapturerFramerate.Checked	= false;
			}

			// Affichage
			string	chaineAffichage	= _fichierIni.GetValue(_SECTION_INI, "AFFICHAGE");
			// Only an empty value or ECRAN keeps refresh sync; any other text selects immediate
			// display.
			if(chaineAffichage == "" || chaineAffichage == "ECRAN")
			{
				_affichageImmediat				= false;
			}
			else
			{
				_affichageImmediat				= true;
				menuFrequence.Checked			= false;
				menuImmediat.Checked			= true;
			}
		}

		///<summary>
		/// Choix de l'utilisation de la musique
		///</summary>
		public void ChoixMusique(bool avecMusique)
		{
			// Jeu, the menu check mark and the ini file are all updated together, and the file is
			// saved on every call.
			if(avecMusique == true)
			{
				_jeu.avecMusique		= true;
				menuMusique.Checked		= true;
				_fichierIni.SetValue(_SECTION_INI, "MUSIQUE", "ON");
				_fichierIni.Save();
			}
			else
			{
				_jeu.avecMusique		= false;
				menuMusique.Checked		= false;
				_fichierIni.SetValue(_SECTION_INI, "MUSIQUE", "OFF");
				_fichierIni.Save();
			}
		}

		///<summary>
		/// Choix de l'utilisation des sons
		///</summary>
		public void ChoixSons(bool avecSons)
		{
			if(avecSons == true)
			{
				_jeu.avecSons		= true;
				menuSons.Checked	= true;
				_fichierIni.SetValue(_SECTION_INI, "SONS", "ON");
				_fichierIni.Save();
			}
			else
			{
				_jeu.avecSons		= false;
				menuSons.Checked	= false;
				_fichierIni.SetValue(_SECTION_INI, "SONS", "OFF");
				_fichierIni.Save();
			}
		}

		///<summary>
		/// Choix de l'utilisation des images de fond
		///</summary>
		public void ChoixImagesDeFond(bool avecImagesDeFond)
		{
			if(avecImagesDeFond == true)
			{
				_jeu.avecImagesDeFond		= true;
				menuImagesDeFond.Checked	= true;
				_fichierIni.SetValue(_SECTION_INI, "IMAGES", "ON");
				_fichierIni.Save();
			}
			else
			{
				_jeu.avecImagesDeFond		= false;
				menuImagesDeFond.Checked	= false;
				_fichierIni.SetValue(_SECTION_INI, "IMAGES", "OFF");
				_fichierIni.Save();
			}
		}


		//----------------------------------------------------
		// Evénements de la fenêtre
		//----------------------------------------------------

		///<summary>
		/// Fermeture du jeu par alt+F4
		///</summary>
		private void FormJalviLia_Closed(object sender, System.EventArgs e)
		{
			// Music is stopped when the window closes, whichever way it closes.
			_jeu.ArreterMusique();
		}

		///<summary>
		/// Déplacement de la fenêtre
		///</summary>
		private void FormJalviLia_LocationChanged(object sender, System.EventArgs e)
		{
			_jeu.ChangerPosition(Location.X, Location.Y);
		}

		///<summary>
		/// Clic de la souris dans le formulaire
		///</summary>
		private void FormJalviLia_Click(object sender, System.EventArgs e)
		{
			_jeu.SourisClick();
		}


		//----------------------------------------------------
		// Evénements du panel
		//----------------------------------------------------

		///<summary>
		/// Déplacement du panel
		///</summary>
		private void Panel_LocationChanged(object sender, System.EventArgs e)
		{
			_jeu.ChangerLocalisation(panel.Location.X, panel.Location.Y);
		}

		///<summary>
		/// Simple clic sur le panel
		///</summary>
		private void Panel_Click(object sender, System.EventArgs e)
		{
			_jeu.SourisClick();
		}

		///<summary>
		/// Double clic sur le panel
		///</summary>
		private void Panel_DoubleClick(object sender, System.EventArgs e)
		{
			_jeu.SourisClick();
		}


		//----------------------------------------------------
		// Evénements de la souris
		//----------------------------------------------------

		///<summary>
		/// Mouvement de la souris dans la fenêtre
		///</summary>
		private void FormJalviLia_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Form coordinates are shifted into panel coordinates. Example: the mouse at (150, 80)
			// with the panel at (100, 60) gives (50, 20), and points left of or above the panel
			// give negative values.
			_jeu.SourisBouge(e.X - panel.Location.X, e.Y - panel.Location.Y);
		}

		///<summary>
		/// Mouvement de la souris sur le panel
		///</summary>
		private void Panel_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Panel mouse events are already in panel coordinates, so they pass through unchanged.
			_jeu.SourisBouge(e.X, e.Y);
		}


		//----------------------------------------------------
		// Evénements du menu
		//----------------------------------------------------

		///<summary>
		/// Quitter le jeu
		///</summary>
		private void MenuQuitter_Click(object sender, System.EventArgs e)
		{
			// Music is stopped before the form is disposed.
			_jeu.ArreterMusique();
			Dispose();
		}

		///<summary>
		/// Fenêtre "A propos..."
		///</summary>
		private void MenuAPropos_Click(object sender, System.EventArgs e)
		{
			using(FormAPropos frmAPropos = new FormAPropos())
			{
				frmAPropos.ShowDialog(this);	
			}
		}

		///<summary>
		/// Choix de l'utilisation de la musique
		///</summary>
		private void MenuMusique_Click(object sender, System.EventArgs e)
		{
			// When turning music off, it is stopped first; when turning it on, the flag is set
			// first, so RelancerMusique starts with music enabled.
			if(_jeu.avecMusique == true)
			{
				_jeu.ArreterMusique();
				ChoixMusique(false);
			}
			else
			{
				ChoixMusique(true);
				_jeu.RelancerMusique();
			}
		}

		///<summary>
		/// Choix de l'utilisation des sons
		///</summary>
		private void MenuSons_Click(object sender, System.EventArgs e)
		{
			if(_jeu.avecSons == true)
			{
				ChoixSons(false);
			}
			else
			{
				ChoixSons(true);
			}
		}

		///<summary>
		/// Choix des images de fond
		///</summary>
		private void MenuImagesDeFond_Click(object sender, System.EventArgs e)
		{
			if(_jeu.avecImagesDeFond == true)
			{
				ChoixImagesDeFond(false);
			}
			else
			{
				ChoixImagesDeFond(true);
			}
		}

		///<summary>
		/// Capture du framerate
		///</summary>
		private void MenuCapturerFramerate_Click(object sender, System.EventArgs e)
		{
			if(menuCapturerFramerate.Checked == false)
			{
				// A capture only happens when a measured rate above the minimum exists, so a click
				// during the first second (rate 0) does nothing and the item stays unchecked.
				if(_framerate > _FRAMERATE_MINIMUM)
				{
					_framerateCapture				= _framerate;
					menuCapturerFramerate.Checked	= true;

					_fichierIni.SetValue(_SECTION_INI, "FRAMERATE_CAPTURE", _framerate.ToString());
					_fichierIni.Save();
				}
			}
			else
			{
				_framerateCapture				= 0;
				menuCapturerFramerate.Checked	= false;

				_fichierIni.SetValue(_SECTION_INI, "FRAMERATE_CAPTURE", "0");
				_fichierIni.Save();
			}
		}

		///<summary>
		/// Choix de l'affichage immédiat
		///</summary>
		private void MenuImmediat_Click(object sender, System.EventArgs e)
		{
			_affichageImmediat			= true;
			menuFrequence.Checked		= false;
			menuImmediat.Checked		= true;

			// The changed parameters only take effect through a device reset, which also raises
			// DeviceReset and so reloads the textures.
			_presentParams.PresentationInterval		= PresentInterval.Immediate;
			_device.Reset(_presentParams);

			_fichierIni.SetValue(_SECTION_INI, "AFFICHAGE", "IMMEDIAT");
			_fichierIni.Save();
		}

		///<summary>
		/// Affichage synchronisé avec la fréquence de l'écran
		///</summary>
		private void MenuFrequence_Click(object sender, System.EventArgs e)
		{
			_affichageImmediat			= false;
			menuFrequence.Checked		= true;
			menuImmediat.Checked		= false;

			_presentParams.PresentationInterval		= PresentInterval.One;
			_device.Reset(_presentParams);

			_fichierIni.SetValue(_SECTION_INI, "AFFICHAGE", "ECRAN");
			_fichierIni.Save();
		}

		///<summary>
		/// Erreur dans la lecture de la musique
		///</summary>
		private void jeu_ErreurMusique(object sender, System.EventArgs e)
		{
			// After a playback error music is turned off and saved as OFF, and the menu item is
			// disabled so it cannot be turned back on during this run.
			ChoixMusique(false);
			menuMusique.Enabled = false;
		}


		//----------------------------------------------------
		// Evénements du clavier
		//----------------------------------------------------

		///<summary>
		/// Touche enfoncée sur la fenêtre
		///</summary>
		private void FormJalviLia_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// The key goes to Jeu first, then the pause check mark is matched to Jeu's state,
			// since any key may have toggled pause.
			_jeu.ToucheEnfoncee(e);
			if(_jeu.EnPause() == true)
			{
				menuPause.Checked = true;
			}
			else
			{
				menuPause.Checked = false;
			}
		}

		///<summary>
		/// Pause dans le jeu
		///</summary>
		private void MenuPause_Click(object sender, System.EventArgs e)
		{
			_jeu.TouchePause();
			if(_jeu.EnPause() == true)
			{
				menuPause.Checked = true;
			}
			else
			{
				menuPause.Checked = false;
			}
		}
	}
}
