/*
 * Builds and runs the sound and balloon notification options panel. The host sets the public
 * fields and the two properties before the control loads. The Load handler then fills the tone
 * list from the .wav files in the sounds directory and copies the field values into the controls.
 * It also calls the CheckedChanged and Scroll handlers directly, so the enabled states and the
 * seconds label match those values. After that, each handler writes the user's changes back into
 * the same fields. The option to pass a new tone on to filters becomes available only when the
 * selected tone differs from the one recorded in AppsConfig.soundToneOnOptionsLoad at load.
 */
using System;
using System.Windows.Forms;
using Carbon.Classes;
using Carbon.Configs;
using Carbon.Logger;
using Carbon.App;
using IO = System.IO;
using Globalization = System.Globalization;

namespace Carbon
{
    public class OptionenSoundBallonControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Each of these is read once by the Load handler and then kept in step by the matching
        /// control's handler.
        /// </summary>
        public bool soundActive;
        public bool soundSpeaker;
        public String soundTone;
        /// <summary>
        /// Set only by checkBox_UpdateFilterSound_CheckedChanged; the Load handler never touches
        /// that checkbox.
        /// </summary>
        public Boolean filter_update_sounds;

        public bool filter_update_sounds_OptionAll = true;   // true = für alle Filter übernehmen, false = für alle die den alten Sound benutzen

        public bool ballonActive;
        /// <summary>
        /// A value of 1 selects bottom right when loading, and any other value selects bottom left;
        /// the click handlers store 1 or 2.
        /// </summary>
        public int ballonPosition;
        /// <summary>
        /// Seconds. The Load handler assigns this to a TrackBar with range 1 to 20, and TrackBar
        /// throws ArgumentOutOfRangeException outside that range, so the host must set a value from
        /// 1 to 20 first; the int default 0 fails.
        /// </summary>
        public int ballonShowDuration;

        private System.ComponentModel.IContainer components = null;
        private Label LabelSoundBallon;
        private CheckBox check_SoundAktivieren;
        private CheckBox check_SoundLautsprecher;
        private ComboBox comboBox_Tone;
        private Button btn_sound_filedialog;
        private Button playSoundButton;
        private CheckBox check_BallonAktivieren;
        private RadioButton radio_Ballon_untenlinks;
        private RadioButton radio_Ballon_untenrechts;
        private TrackBar trackBar_Ballon_Anzeigedauer;
        private Label label_Ballon_Anzeigedauer;
        private Label label_Ballon_Anzeigedauer_sekunden;
        private RadioButton radioButton_UpdateFilterSound_WithOldSound;
        private CheckBox checkBox_UpdateFilterSound;
        private RadioButton radioButton_UpdateFilterSound_All;
        private CheckBox checkMaximizedWindow;
        private CheckBox thickBorderForBallonCheckBox;

        /// <summary>
        /// Copied into thickBorderForBallonCheckBox on load and updated from its CheckedChanged
        /// handler.
        /// </summary>
        public bool ThickBorderForBallon 
        {
            get; set; 
        }

        /// <summary>
        /// Copied into checkMaximizedWindow on load and updated from its CheckedChanged handler.
        /// </summary>
        public bool MaxWinAfterBallonClick 
        {
            get; set; 
        }

        /// <summary>
        /// The image and theme colours are applied after InitializeComponent, because the controls
        /// exist only then; this also replaces the designer's Silver header colour.
        /// </summary>
        public OptionenSoundBallonControl()
        {
            InitializeComponent();

            playSoundButton.Image = AppsImages.PlayGreen;

            LabelSoundBallon.BackColor = AppsColorTheme.LabelBackgroundColor;
            LabelSoundBallon.ForeColor = AppsColorTheme.LabelTextColor;
        }

        /// <summary>
        /// Runs once when the control is first shown; it records the incoming soundTone in
        /// AppsConfig so later handlers can tell whether the user picked a different tone.
        /// </summary>
        private void OptionenSoundBallonControl_Load(object sender, EventArgs e)
        {
            // Merken
            AppsConfig.soundToneOnOptionsLoad = soundTone;

            // Without a device, the speaker flag is cleared before it is copied into its checkbox,
            // so speaker output loads switched off.
            if (AppsConfig.SoundDeviceFound == false)
            {
                soundSpeaker = false;
            }

            if (IO.Directory.Exists(AppPaths.SoundsPath))
            {
                // GetFiles returns full paths, so each entry still carries the directory prefix.
                String[] tonNamenMitVerzeichnis = IO.Directory.GetFiles(AppPaths.SoundsPath);

                foreach (String item in tonNamenMitVerzeichnis)
                {
                    // The true argument makes the match case-insensitive, so "DING.WAV" is listed
                    // as well as "ding.wav".
                    if (item.EndsWith(".wav", true, Globalization.CultureInfo.CurrentCulture))
                    {
                        // Removing the SoundsPath prefix leaves the bare file name;
                        // btn_sound_play_Click joins it back onto SoundsPath for playback.
                        String tonName = item.Replace(AppPaths.SoundsPath, "");
                        comboBox_Tone.Items.Add(tonName);
                    }
                }


                // Setting SelectedIndex raises comboBox_Tone_SelectedIndexChanged, which writes
                // the same tone back into soundTone, so the filter-update checkbox starts
                // disabled.
                if (soundTone != "" && soundTone != null)
                {
                    if (comboBox_Tone.Items.Contains(soundTone))
                    {
                        comboBox_Tone.SelectedIndex = comboBox_Tone.Items.IndexOf(soundTone);
                    }
                    else
                    {
                        // A stored tone that is not in the directory, such as a full path chosen
                        // earlier through the file dialog, is appended so it can still be
                        // selected.
                        comboBox_Tone.SelectedIndex = comboBox_Tone.Items.Add(soundTone);
                    }
                }
                else if (comboBox_Tone.Items.Count > 0)
                {
                    comboBox_Tone.SelectedIndex = 0;
                }
            }
            else
            {
                // The list stays empty and soundTone keeps its incoming value.
                ErrorLogging.GetInstance().WriteLogMessage("OptionenSoundBallonControl_Load", "Sound-Verzeichnis nicht gefunden");
            }

            // Assigning Checked raises CheckedChanged only when the value changes, so both
            // handlers are then called directly. Sound is called before speaker because the
            // speaker handler reads the soundActive value that the first handler sets.
            check_SoundAktivieren.Checked = soundActive;
            check_SoundLautsprecher.Checked = soundSpeaker;
            check_SoundAktivieren_CheckedChanged(null, null);
            check_SoundLautsprecher_CheckedChanged(null, null);


            // Filter Option
            radioButton_UpdateFilterSound_All.Checked = true;
            // AutoCheck is off and these are plain Checked assignments, so no Click handler runs
            // and filter_update_sounds_OptionAll is not written here.
            radioButton_UpdateFilterSound_WithOldSound.Checked = false;
            
            // Ballon
            check_BallonAktivieren.Checked = ballonActive;
            thickBorderForBallonCheckBox.Checked = ThickBorderForBallon;

            // Called directly for the same reason as the sound handlers: the Checked assignment
            // above may not have changed the value.
            check_BallonAktivieren_CheckedChanged(null, null);

            if (ballonPosition == 1)
            {
                radio_Ballon_untenrechts.Checked = true;
                radio_Ballon_untenlinks.Checked = false;
            }
            else
            {
                radio_Ballon_untenrechts.Checked = false;
                radio_Ballon_untenlinks.Checked = true;
            }

            // TrackBar raises Scroll only on user movement, so the next line fills the seconds
            // label for the loaded value.
            trackBar_Ballon_Anzeigedauer.Value = ballonShowDuration;
            trackBar_Ballon_Anzeigedauer_Scroll(null, null);

            // Weitere Einstellungen
            checkMaximizedWindow.Checked = MaxWinAfterBallonClick;
        }

        /// <summary>
        /// Does nothing when no tone is selected, for example when the sounds directory was
        /// missing.
        /// </summary>
        private void btn_sound_play_Click(object sender, EventArgs e)
        {
            if (comboBox_Tone.SelectedItem != null)
            {
                String audioPath = "";

                // A backslash (or, on Mono, a rooted path) marks a full path, from the file dialog
                // or a stored tone. Anything else is a file name inside SoundsPath.
                if (comboBox_Tone.SelectedItem.ToString().Contains("\\") || IO.Path.IsPathRooted(comboBox_Tone.SelectedItem.ToString()))
                {
                    audioPath = comboBox_Tone.SelectedItem.ToString();
                }
                else
                {
                    audioPath = AppPaths.SoundsPath + comboBox_Tone.SelectedItem.ToString();
                }

                SoundNotification.PlaySoundAsync(audioPath);
            }
        }

        /// <summary>
        /// The chosen full path is added and selected. SelectedIndexChanged then stores it in
        /// soundTone, and because it is rooted, the play button uses it as is. Picking the same
        /// file twice adds a second entry.
        /// </summary>
        private void btn_sound_filedialog_Click(object sender, EventArgs e)
        {
            OpenFileDialog meinOpenDialog = new OpenFileDialog();
            meinOpenDialog.DefaultExt = "wav";
            meinOpenDialog.Filter = "Wav Dateien (*.wav)|*.wav";
            // Personal is the user's documents folder.
            meinOpenDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            if (meinOpenDialog.ShowDialog() == DialogResult.OK)
            {
                comboBox_Tone.SelectedIndex = comboBox_Tone.Items.Add(meinOpenDialog.FileName);     // Auswahl direkt selektieren
            }
        }

        /// <summary>
        /// Enabled states follow the rule that the tone controls are usable only when sound is on,
        /// a device exists and speaker output is on.
        /// </summary>
        private void check_SoundAktivieren_CheckedChanged(object sender, EventArgs e)
        {
            soundActive = check_SoundAktivieren.Checked;

            if (soundActive == false)
            {
                check_SoundLautsprecher.Enabled = false;
                comboBox_Tone.Enabled = false;
                playSoundButton.Enabled = false;
                btn_sound_filedialog.Enabled = false;
            }
            else
            {
                // Re-enabling sound enables the tone controls only when a device exists and
                // speaker output is on; without a device the speaker box is disabled too.
                if (AppsConfig.SoundDeviceFound == true)
                {
                    check_SoundLautsprecher.Enabled = true;

                    if (soundSpeaker == true)
                    {
                        comboBox_Tone.Enabled = true;
                        playSoundButton.Enabled = true;
                        btn_sound_filedialog.Enabled = true;
                    }
                }
                else
                {
                    check_SoundLautsprecher.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Also decides whether the filter-update checkbox is available. Enabling it is gated on
        /// soundActive, while disabling it happens regardless of soundActive.
        /// </summary>
        private void check_SoundLautsprecher_CheckedChanged(object sender, EventArgs e)
        {
            soundSpeaker = check_SoundLautsprecher.Checked;

            if (soundSpeaker == false)
            {
                comboBox_Tone.Enabled = false;
                playSoundButton.Enabled = false;
                btn_sound_filedialog.Enabled = false;
                checkBox_UpdateFilterSound.Enabled = false;
            }
            else
            {
                if (soundActive == true)
                {
                    comboBox_Tone.Enabled = true;
                    playSoundButton.Enabled = true;
                    btn_sound_filedialog.Enabled = true;

                    // Example: the tone was "a.wav" at load and the user selected "b.wav".
                    // Switching the speaker off disables the checkbox, and switching it back on
                    // re-enables it here because "b.wav" still differs from the recorded tone.
                    if(soundTone != AppsConfig.soundToneOnOptionsLoad) 
                    {
                        checkBox_UpdateFilterSound.Enabled = true;
                    } 
                    else 
                    {
                        checkBox_UpdateFilterSound.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Each new selection is compared with the tone recorded at load. Picking the original tone
        /// again disables the filter-update checkbox, and through its EnabledChanged handler, both
        /// radio buttons too.
        /// </summary>
        private void comboBox_Tone_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Audiodatei merken
            soundTone = comboBox_Tone.SelectedItem.ToString();

            if (soundTone != AppsConfig.soundToneOnOptionsLoad)
            {
                checkBox_UpdateFilterSound.Enabled = true;
            }
            else
            {
                checkBox_UpdateFilterSound.Enabled = false;
            }
        }

        private void trackBar_Ballon_Anzeigedauer_Scroll(object sender, EventArgs e)
        {
            ballonShowDuration = trackBar_Ballon_Anzeigedauer.Value;

            // Example: a value of 5 shows "5 Sekunden".
            label_Ballon_Anzeigedauer_sekunden.Text = trackBar_Ballon_Anzeigedauer.Value + " Sekunden";
        }

        /// <summary>
        /// The position radios, the duration label and the trackbar are all enabled or disabled
        /// together with the balloon checkbox.
        /// </summary>
        private void check_BallonAktivieren_CheckedChanged(object sender, EventArgs e)
        {
            ballonActive = check_BallonAktivieren.Checked;

            if (ballonActive)
            {
                radio_Ballon_untenrechts.Enabled = true;
                radio_Ballon_untenlinks.Enabled = true;
                label_Ballon_Anzeigedauer.Enabled = true;
                label_Ballon_Anzeigedauer_sekunden.Enabled = true;
                trackBar_Ballon_Anzeigedauer.Enabled = true;
            }
            else
            {
                radio_Ballon_untenrechts.Enabled = false;
                radio_Ballon_untenlinks.Enabled = false;

                label_Ballon_Anzeigedauer.Enabled = false;
                label_Ballon_Anzeigedauer_sekunden.Enabled = false;
                trackBar_Ballon_Anzeigedauer.Enabled = false;
            }


        }

        /// <summary>
        /// AutoCheck is off, so these handlers keep the pair mutually exclusive themselves.
        /// Each click sets ballonPosition and both buttons.
        /// </summary>
        private void radio_Ballon_untenrechts_Click(object sender, EventArgs e)
        {
            // The number stored here is the one the Load handler tests against 1.
            ballonPosition = 1;
            radio_Ballon_untenrechts.Checked = true;
            radio_Ballon_untenlinks.Checked = false;
        }

        private void radio_Ballon_untenlinks_Click(object sender, EventArgs e)
        {
            ballonPosition = 2;
            radio_Ballon_untenlinks.Checked = true;
            radio_Ballon_untenrechts.Checked = false;
        }

        /// <summary>
        /// AutoCheck is off here as well. Each click sets filter_update_sounds_OptionAll and
        /// both buttons.
        /// </summary>
        private void radioButton_UpdateFilterSound_All_Click(object sender, EventArgs e)
        {
            radioButton_UpdateFilterSound_All.Checked = true;
            radioButton_UpdateFilterSound_WithOldSound.Checked = false;
            filter_update_sounds_OptionAll = true;
        }

        private void radioButton_UpdateFilterSound_WithOldSound_Click(object sender, EventArgs e)
        {
            radioButton_UpdateFilterSound_WithOldSound.Checked = true;
            radioButton_UpdateFilterSound_All.Checked = false;
            filter_update_sounds_OptionAll = false;
        }

        /// <summary>
        /// filter_update_sounds follows the checkbox, and the two scope radios are usable only
        /// while it is checked.
        /// </summary>
        private void checkBox_UpdateFilterSound_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_UpdateFilterSound.Checked == true)
            {
                filter_update_sounds = true;
                radioButton_UpdateFilterSound_All.Enabled = true;
                radioButton_UpdateFilterSound_WithOldSound.Enabled = true;
            }
            else
            {
                filter_update_sounds = false;
                radioButton_UpdateFilterSound_All.Enabled = false;
                radioButton_UpdateFilterSound_WithOldSound.Enabled = false;
            }
        }

        /// <summary>
        /// Combined with the CheckedChanged handler, this keeps the scope radios enabled only while
        /// the checkbox is both enabled and checked.
        /// </summary>
        private void checkBox_UpdateFilterSound_EnabledChanged(object sender, EventArgs e)
        {
            if (checkBox_UpdateFilterSound.Enabled == true)
            {
                if (checkBox_UpdateFilterSound.Checked == true)
                {
                    radioButton_UpdateFilterSound_All.Enabled = true;
                    radioButton_UpdateFilterSound_WithOldSound.Enabled = true;
                }
                else
                {
                    radioButton_UpdateFilterSound_All.Enabled = false;
                    radioButton_UpdateFilterSound_WithOldSound.Enabled = false;
                }
            }
            else
            {
                radioButton_UpdateFilterSound_All.Enabled = false;
                radioButton_UpdateFilterSound_WithOldSound.Enabled = false;
            }
        }

        /// <summary>
        /// Keeps the property in step with the checkbox.
        /// </summary>
        private void checkMaximizedWindow_CheckedChanged(object sender, EventArgs e)
        {
            MaxWinAfterBallonClick = checkMaximizedWindow.Checked;
        }

        /// <summary>
        /// Keeps the property in step with the checkbox.
        /// </summary>
        private void OnThickBorderForBallonCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            ThickBorderForBallon = thickBorderForBallonCheckBox.Checked;
        }

        /// <summary>
        /// components is only freed when it is non-null; InitializeComponent here never creates it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout code. All four radio buttons have AutoCheck off, so their Click handlers
        /// manage their checked state. BeginInit and EndInit on the trackbar defer its Minimum,
        /// Maximum and Value checks until all three are set.
        /// </summary>
        private void InitializeComponent()
        {
            this.LabelSoundBallon = new Label();
            this.check_SoundAktivieren = new CheckBox();
            this.check_SoundLautsprecher = new CheckBox();
            this.comboBox_Tone = new ComboBox();
            this.btn_sound_filedialog = new Button();
            this.playSoundButton = new Button();
            this.check_BallonAktivieren = new CheckBox();
            this.radio_Ballon_untenlinks = new RadioButton();
            this.radio_Ballon_untenrechts = new RadioButton();
            this.trackBar_Ballon_Anzeigedauer = new TrackBar();
            this.label_Ballon_Anzeigedauer = new Label();
            this.label_Ballon_Anzeigedauer_sekunden = new Label();
            this.radioButton_UpdateFilterSound_WithOldSound = new RadioButton();
            this.checkBox_UpdateFilterSound = new CheckBox();
            this.radioButton_UpdateFilterSound_All = new RadioButton();
            this.checkMaximizedWindow = new CheckBox();
            this.thickBorderForBallonCheckBox = new CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_Ballon_Anzeigedauer)).BeginInit();
            this.SuspendLayout();
            // 
            // LabelSoundBallon
            // 
            this.LabelSoundBallon.BackColor = System.Drawing.Color.Silver;
            this.LabelSoundBallon.Dock = DockStyle.Top;
            this.LabelSoundBallon.Location = new System.Drawing.Point(0, 0);
            this.LabelSoundBallon.Name = "LabelSoundBallon";
            this.LabelSoundBallon.Size = new System.Drawing.Size(513, 20);
            this.LabelSoundBallon.TabIndex = 13;
            this.LabelSoundBallon.Text = "Sound && Ballon Optionen";
            this.LabelSoundBallon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // check_SoundAktivieren
            // 
            this.check_SoundAktivieren.AutoSize = true;
            this.check_SoundAktivieren.Location = new System.Drawing.Point(3, 23);
            this.check_SoundAktivieren.Name = "check_SoundAktivieren";
            this.check_SoundAktivieren.Size = new System.Drawing.Size(225, 17);
            this.check_SoundAktivieren.TabIndex = 0;
            this.check_SoundAktivieren.Text = "Sound Benachrichtigung aktivieren";
            this.check_SoundAktivieren.UseVisualStyleBackColor = true;
            this.check_SoundAktivieren.CheckedChanged += new EventHandler(this.check_SoundAktivieren_CheckedChanged);
            // 
            // check_SoundLautsprecher
            // 
            this.check_SoundLautsprecher.AutoSize = true;
            this.check_SoundLautsprecher.Location = new System.Drawing.Point(23, 46);
            this.check_SoundLautsprecher.Name = "check_SoundLautsprecher";
            this.check_SoundLautsprecher.Size = new System.Drawing.Size(229, 17);
            this.check_SoundLautsprecher.TabIndex = 1;
            this.check_SoundLautsprecher.Text = "Sound über Lautsprecher ausgeben";
            this.check_SoundLautsprecher.UseVisualStyleBackColor = true;
            this.check_SoundLautsprecher.CheckedChanged += new EventHandler(this.check_SoundLautsprecher_CheckedChanged);
            // 
            // comboBox_Tone
            // 
            this.comboBox_Tone.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_Tone.DropDownWidth = 350;
            this.comboBox_Tone.FormattingEnabled = true;
            this.comboBox_Tone.Location = new System.Drawing.Point(23, 69);
            this.comboBox_Tone.MaxDropDownItems = 16;
            this.comboBox_Tone.Name = "comboBox_Tone";
            this.comboBox_Tone.Size = new System.Drawing.Size(417, 21);
            this.comboBox_Tone.TabIndex = 2;
            this.comboBox_Tone.SelectedIndexChanged += new EventHandler(this.comboBox_Tone_SelectedIndexChanged);
            // 
            // btn_sound_filedialog
            // 
            this.btn_sound_filedialog.Location = new System.Drawing.Point(481, 69);
            this.btn_sound_filedialog.Name = "btn_sound_filedialog";
            this.btn_sound_filedialog.Size = new System.Drawing.Size(29, 21);
            this.btn_sound_filedialog.TabIndex = 4;
            this.btn_sound_filedialog.Text = "...";
            this.btn_sound_filedialog.UseVisualStyleBackColor = true;
            this.btn_sound_filedialog.Click += new EventHandler(this.btn_sound_filedialog_Click);
            // 
            // playSoundButton
            // 
            this.playSoundButton.BackgroundImageLayout = ImageLayout.Center;
            this.playSoundButton.Location = new System.Drawing.Point(446, 69);
            this.playSoundButton.Name = "btn_sound_play";
            this.playSoundButton.Size = new System.Drawing.Size(29, 21);
            this.playSoundButton.TabIndex = 3;
            this.playSoundButton.UseVisualStyleBackColor = true;
            this.playSoundButton.Click += new EventHandler(this.btn_sound_play_Click);
            // 
            // check_BallonAktivieren
            // 
            this.check_BallonAktivieren.AutoSize = true;
            this.check_BallonAktivieren.Location = new System.Drawing.Point(3, 170);
            this.check_BallonAktivieren.Name = "check_BallonAktivieren";
            this.check_BallonAktivieren.Size = new System.Drawing.Size(224, 17);
            this.check_BallonAktivieren.TabIndex = 8;
            this.check_BallonAktivieren.Text = "Ballon Benachrichtigung aktivieren";
            this.check_BallonAktivieren.UseVisualStyleBackColor = true;
            this.check_BallonAktivieren.CheckedChanged += new EventHandler(this.check_BallonAktivieren_CheckedChanged);
            // 
            // radio_Ballon_untenlinks
            // 
            this.radio_Ballon_untenlinks.AutoCheck = false;
            this.radio_Ballon_untenlinks.AutoSize = true;
            this.radio_Ballon_untenlinks.Location = new System.Drawing.Point(23, 240);
            this.radio_Ballon_untenlinks.Name = "radio_Ballon_untenlinks";
            this.radio_Ballon_untenlinks.Size = new System.Drawing.Size(187, 17);
            this.radio_Ballon_untenlinks.TabIndex = 10;
            this.radio_Ballon_untenlinks.Text = "Ballons unten links anzeigen";
            this.radio_Ballon_untenlinks.UseVisualStyleBackColor = true;
            this.radio_Ballon_untenlinks.Click += new EventHandler(this.radio_Ballon_untenlinks_Click);
            // 
            // radio_Ballon_untenrechts
            // 
            this.radio_Ballon_untenrechts.AutoCheck = false;
            this.radio_Ballon_untenrechts.AutoSize = true;
            this.radio_Ballon_untenrechts.Checked = true;
            this.radio_Ballon_untenrechts.Location = new System.Drawing.Point(23, 217);
            this.radio_Ballon_untenrechts.Name = "radio_Ballon_untenrechts";
            this.radio_Ballon_untenrechts.Size = new System.Drawing.Size(196, 17);
            this.radio_Ballon_untenrechts.TabIndex = 9;
            this.radio_Ballon_untenrechts.TabStop = true;
            this.radio_Ballon_untenrechts.Text = "Ballons unten rechts anzeigen";
            this.radio_Ballon_untenrechts.UseVisualStyleBackColor = true;
            this.radio_Ballon_untenrechts.Click += new EventHandler(this.radio_Ballon_untenrechts_Click);
            // 
            // trackBar_Ballon_Anzeigedauer
            // 
            this.trackBar_Ballon_Anzeigedauer.Location = new System.Drawing.Point(23, 298);
            this.trackBar_Ballon_Anzeigedauer.Maximum = 20;
            this.trackBar_Ballon_Anzeigedauer.Minimum = 1;
            this.trackBar_Ballon_Anzeigedauer.Name = "trackBar_Ballon_Anzeigedauer";
            this.trackBar_Ballon_Anzeigedauer.Size = new System.Drawing.Size(204, 45);
            this.trackBar_Ballon_Anzeigedauer.TabIndex = 11;
            this.trackBar_Ballon_Anzeigedauer.Value = 1;
            this.trackBar_Ballon_Anzeigedauer.Scroll += new EventHandler(this.trackBar_Ballon_Anzeigedauer_Scroll);
            // 
            // label_Ballon_Anzeigedauer
            // 
            this.label_Ballon_Anzeigedauer.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Ballon_Anzeigedauer.Location = new System.Drawing.Point(20, 268);
            this.label_Ballon_Anzeigedauer.Name = "label_Ballon_Anzeigedauer";
            this.label_Ballon_Anzeigedauer.Size = new System.Drawing.Size(184, 17);
            this.label_Ballon_Anzeigedauer.TabIndex = 23;
            this.label_Ballon_Anzeigedauer.Text = "Anzeigedauer pro Ballon";
            this.label_Ballon_Anzeigedauer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_Ballon_Anzeigedauer_sekunden
            // 
            this.label_Ballon_Anzeigedauer_sekunden.Location = new System.Drawing.Point(233, 278);
            this.label_Ballon_Anzeigedauer_sekunden.Name = "label_Ballon_Anzeigedauer_sekunden";
            this.label_Ballon_Anzeigedauer_sekunden.Size = new System.Drawing.Size(100, 65);
            this.label_Ballon_Anzeigedauer_sekunden.TabIndex = 24;
            this.label_Ballon_Anzeigedauer_sekunden.Text = "X Sekunden";
            this.label_Ballon_Anzeigedauer_sekunden.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // radioButton_UpdateFilterSound_WithOldSound
            // 
            this.radioButton_UpdateFilterSound_WithOldSound.AutoCheck = false;
            this.radioButton_UpdateFilterSound_WithOldSound.AutoSize = true;
            this.radioButton_UpdateFilterSound_WithOldSound.Location = new System.Drawing.Point(44, 142);
            this.radioButton_UpdateFilterSound_WithOldSound.Name = "radioButton_UpdateFilterSound_WithOldSound";
            this.radioButton_UpdateFilterSound_WithOldSound.Size = new System.Drawing.Size(353, 17);
            this.radioButton_UpdateFilterSound_WithOldSound.TabIndex = 7;
            this.radioButton_UpdateFilterSound_WithOldSound.Text = "Für alle Filter übernehmen, die den alten Sound benutzen";
            this.radioButton_UpdateFilterSound_WithOldSound.UseVisualStyleBackColor = true;
            this.radioButton_UpdateFilterSound_WithOldSound.Click += new EventHandler(this.radioButton_UpdateFilterSound_WithOldSound_Click);
            // 
            // checkBox_UpdateFilterSound
            // 
            this.checkBox_UpdateFilterSound.AutoSize = true;
            this.checkBox_UpdateFilterSound.Location = new System.Drawing.Point(23, 96);
            this.checkBox_UpdateFilterSound.Name = "checkBox_UpdateFilterSound";
            this.checkBox_UpdateFilterSound.Size = new System.Drawing.Size(230, 17);
            this.checkBox_UpdateFilterSound.TabIndex = 5;
            this.checkBox_UpdateFilterSound.Text = "Neuen Sound für Filter übernehmen";
            this.checkBox_UpdateFilterSound.UseVisualStyleBackColor = true;
            this.checkBox_UpdateFilterSound.CheckedChanged += new EventHandler(this.checkBox_UpdateFilterSound_CheckedChanged);
            this.checkBox_UpdateFilterSound.EnabledChanged += new EventHandler(this.checkBox_UpdateFilterSound_EnabledChanged);
            // 
            // radioButton_UpdateFilterSound_All
            // 
            this.radioButton_UpdateFilterSound_All.AutoCheck = false;
            this.radioButton_UpdateFilterSound_All.AutoSize = true;
            this.radioButton_UpdateFilterSound_All.Checked = true;
            this.radioButton_UpdateFilterSound_All.Location = new System.Drawing.Point(44, 118);
            this.radioButton_UpdateFilterSound_All.Name = "radioButton_UpdateFilterSound_All";
            this.radioButton_UpdateFilterSound_All.Size = new System.Drawing.Size(175, 17);
            this.radioButton_UpdateFilterSound_All.TabIndex = 6;
            this.radioButton_UpdateFilterSound_All.TabStop = true;
            this.radioButton_UpdateFilterSound_All.Text = "Für alle Filter übernehmen";
            this.radioButton_UpdateFilterSound_All.UseVisualStyleBackColor = true;
            this.radioButton_UpdateFilterSound_All.Click += new EventHandler(this.radioButton_UpdateFilterSound_All_Click);
            // 
            // checkMaximizedWindow
            // 
            this.checkMaximizedWindow.AutoSize = true;
            this.checkMaximizedWindow.Location = new System.Drawing.Point(3, 337);
            this.checkMaximizedWindow.Name = "checkMaximizedWindow";
            this.checkMaximizedWindow.Size = new System.Drawing.Size(415, 17);
            this.checkMaximizedWindow.TabIndex = 25;
            this.checkMaximizedWindow.Text = "Bei Klick auf Ballon das Fenster maximieren und Vorschau anzeigen";
            this.checkMaximizedWindow.UseVisualStyleBackColor = true;
            this.checkMaximizedWindow.CheckedChanged += new EventHandler(this.checkMaximizedWindow_CheckedChanged);
            // 
            // thickBorderForBallonCheckBox
            // 
            this.thickBorderForBallonCheckBox.AutoSize = true;
            this.thickBorderForBallonCheckBox.Location = new System.Drawing.Point(3, 194);
            this.thickBorderForBallonCheckBox.Name = "thickBorderForBallonCheckBox";
            this.thickBorderForBallonCheckBox.Size = new System.Drawing.Size(175, 17);
            this.thickBorderForBallonCheckBox.TabIndex = 26;
            this.thickBorderForBallonCheckBox.Text = "Breiter Rahmen für Ballon";
            this.thickBorderForBallonCheckBox.UseVisualStyleBackColor = true;
            this.thickBorderForBallonCheckBox.CheckedChanged += new EventHandler(this.OnThickBorderForBallonCheckBoxCheckedChanged);
            // 
            // OptionenSoundBallonControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.thickBorderForBallonCheckBox);
            this.Controls.Add(this.checkMaximizedWindow);
            this.Controls.Add(this.checkBox_UpdateFilterSound);
            this.Controls.Add(this.radioButton_UpdateFilterSound_WithOldSound);
            this.Controls.Add(this.radioButton_UpdateFilterSound_All);
            this.Controls.Add(this.label_Ballon_Anzeigedauer_sekunden);
            this.Controls.Add(this.label_Ballon_Anzeigedauer);
            this.Controls.Add(this.trackBar_Ballon_Anzeigedauer);
            this.Controls.Add(this.radio_Ballon_untenrechts);
            this.Controls.Add(this.radio_Ballon_untenlinks);
            this.Controls.Add(this.check_BallonAktivieren);
            this.Controls.Add(this.playSoundButton);
            this.Controls.Add(this.btn_sound_filedialog);
            this.Controls.Add(this.comboBox_Tone);
            this.Controls.Add(this.check_SoundLautsprecher);
            this.Controls.Add(this.check_SoundAktivieren);
            this.Controls.Add(this.LabelSoundBallon);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "OptionenSoundBallonControl";
            this.Size = new System.Drawing.Size(513, 362);
            this.Load += new EventHandler(this.OptionenSoundBallonControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_Ballon_Anzeigedauer)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
