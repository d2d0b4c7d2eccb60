/*
 * Graphics and volume settings screen backed by PlayerPrefs. OnEnable loads the stored values, or
 * defaults when "customSettings" is absent, into sliders and labels and applies AA, AF and vsync.
 * The left and right arrows cycle options and save each change, and OnDisable saves when
 * "customSettings" exists. Start builds six resolution buttons from the first screen resolution
 * ever recorded. Any save or slider move sets "customSettings", which marks the stored values as
 * ones to load.
 */
using System;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SettingsManager : MonoBehaviour
{
	/// <summary>
	/// Nothing is written when "customSettings" is absent, so closing the screen untouched leaves
	/// the defaults unsaved.
	/// </summary>
	private void OnDisable()
	{
		if (PlayerPrefs.HasKey("customSettings"))
		{
			this.saveSettings();
			PlayerPrefs.Save();
		}
	}

	private void OnEnable()
	{
		this.loadSettings();
		// ShowResolutionOptions toggles this grandparent of the button panel.
		this.resolutionsPanelParent = this.resolutionsPanel.transform.parent.parent.gameObject;
		this.glist[3].SetActive(false);
		this.glist[4].SetActive(false);
		// Turning glist[0] off and then on makes its disable and enable callbacks run again, even
		// when it was already active.
		this.glist[0].SetActive(false);
		this.glist[0].SetActive(true);
	}

	public void loadSettings()
	{
		if (PlayerPrefs.HasKey("customSettings"))
		{
			this.smv = PlayerPrefs.GetFloat("_SMV");
			this.sev = PlayerPrefs.GetFloat("_SEV");
			this.saa = PlayerPrefs.GetInt("_SAA");
			this.saf = PlayerPrefs.GetInt("_SAF");
			// A missing _SFS or _SVS key counts as on.
			this.sfs = PlayerPrefs.GetInt("_SFS", 1) == 1;
			this.svs = PlayerPrefs.GetInt("_SVS", 1) == 1;
			int width = PlayerPrefs.GetInt("_WIDTH");
			int height = PlayerPrefs.GetInt("_HEIGHT");
			if (height < 240)
			{
				height = 240;
			}
			if (width < 240)
			{
				width = 240;
			}
		}
		else
		{
			int width = PlayerPrefs.GetInt("_WIDTH");
			int height = PlayerPrefs.GetInt("_HEIGHT");
			if (height < 240)
			{
				height = 240;
			}
			if (width < 240)
			{
				width = 240;
			}
			// Defaults are fullscreen on, vsync on, AA off, AF index 1 ("Forced Only") and full
			// volumes. Of these, only _SAF is written.
			this.sfs = true;
			this.svs = true;
			this.saa = 0;
			this.saf = 1;
			this.smv = 1f;
			this.sev = 1f;
			PlayerPrefs.SetInt("_SAF", this.saf);
		}
		// Read first: setting ev runs sliderupdate, which reads smv back from mv.
		float musicvolume = this.smv;
		// Stored volumes run from 0 to 1 and the slider shows 20 times that, so 0.5 becomes 10;
		// sliderupdate divides by 20 again.
		this.ev.value = 20f * this.sev;
		this.mv.value = 20f * musicvolume;
		this.us.value = PlayerPrefs.GetFloat("uiscale");
		// Stored saa and saf must be valid indexes into aaoptions and afoptions.
		this.aa.text = LocalizationManager.GetTermTranslation(this.aaoptions[this.saa]);
		this.af.text = LocalizationManager.GetTermTranslation(this.afoptions[this.saf]);
		int fsoption = 0;
		if (this.sfs)
		{
			fsoption = 1;
		}
		this.fs.text = LocalizationManager.GetTermTranslation(this.fsvsoptions[fsoption]);
		int vsoption = 0;
		if (this.svs)
		{
			vsoption = 1;
		}
		this.vs.text = LocalizationManager.GetTermTranslation(this.fsvsoptions[vsoption]);
		// Applies AF, AA and vsync now. Fullscreen is not reapplied here.
		this.setsaf();
		this.setsaa();
		this.setsvs();
		print("saf " + this.saf);
	}

	/// <summary>
	/// Writes only the option values and the flag, not the resolution. PlayerPrefs.Save is left to
	/// the callers.
	/// </summary>
	public void saveSettings()
	{
		PlayerPrefs.SetInt("customSettings", 1);
		PlayerPrefs.SetFloat("_SMV", this.smv);
		PlayerPrefs.SetFloat("_SEV", this.sev);
		PlayerPrefs.SetInt("_SAA", this.saa);
		PlayerPrefs.SetInt("_SAF", this.saf);
		if (this.sfs)
		{
			PlayerPrefs.SetInt("_SFS", 1);
		}
		else
		{
			PlayerPrefs.SetInt("_SFS", 0);
		}
		if (this.svs)
		{
			PlayerPrefs.SetInt("_SVS", 1);
		}
		else
		{
			PlayerPrefs.SetInt("_SVS", 0);
		}
	}

	private void Start()
	{
		// A width of 0 means no resolution has been chosen yet, so the current screen resolution
		// is shown.
		int width = PlayerPrefs.GetInt("_WIDTH");
		int height = PlayerPrefs.GetInt("_HEIGHT");
		if (width == 0)
		{
			width = Screen.currentResolution.width;
			height = Screen.currentResolution.height;
		}
		this.resolutions = new Resolution[6];
		// The first resolution seen is stored once, so the button list stays based on it after
		// later changes.
		if (PlayerPrefs.HasKey("origResx"))
		{
			this.resolutions[0].width = PlayerPrefs.GetInt("origResx");
			this.resolutions[0].height = PlayerPrefs.GetInt("origResy");
			this.resolutions[0].refreshRate = PlayerPrefs.GetInt("origReshz");
		}
		else
		{
			PlayerPrefs.SetInt("origResx", Screen.currentResolution.width);
			PlayerPrefs.SetInt("origResy", Screen.currentResolution.height);
			PlayerPrefs.SetInt("origReshz", Screen.currentResolution.refreshRate);
			this.resolutions[0].width = PlayerPrefs.GetInt("origResx");
			this.resolutions[0].height = PlayerPrefs.GetInt("origResy");
			this.resolutions[0].refreshRate = PlayerPrefs.GetInt("origReshz");
		}
		float scale = 1f;
		// Each later entry is about 10% smaller, down to about 50%, rounded up. For example,
		// 1920x1080 gives 1728x972 first.
		for (int i = 1; i < 6; i++)
		{
			scale -= 0.1f;
			this.resolutions[i].height = Mathf.CeilToInt(this.resolutions[0].height * scale);
			this.resolutions[i].width = Mathf.CeilToInt(this.resolutions[0].width * scale);
			this.resolutions[i].refreshRate = this.resolutions[0].refreshRate;
		}
		this.currentResolutionText.text = width + "x" + height;
		for (int j = 0; j < this.resolutions.Length; j++)
		{
			GameObject button = Instantiate(this.resButtonPrefab);
			button.GetComponentInChildren<Text>().text = this.resolutions[j].width + "x" + this.resolutions[j].height;
			// Copies the loop index so each button's listener keeps its own value instead of
			// sharing j.
			int index = j;
			button.GetComponent<Button>().onClick.AddListener(delegate
			{
				this.SetResolution(index);
			});
			button.transform.SetParent(this.resolutionsPanel.transform, false);
		}
	}

	/// <summary>
	/// Picking any resolution also switches to fullscreen, stores the size as _WIDTH/_HEIGHT and
	/// saves the settings.
	/// </summary>
	public void SetResolution(int index)
	{
		this.wantedResX = this.resolutions[index].width;
		this.wantedResY = this.resolutions[index].height;
		this.sfs = true;
		Screen.SetResolution(this.wantedResX, this.wantedResY, this.sfs);
		Screen.fullScreen = true;
		this.fs.text = LocalizationManager.GetTermTranslation(this.fsvsoptions[1]);
		PlayerPrefs.SetInt("_WIDTH", this.wantedResX);
		PlayerPrefs.SetInt("_HEIGHT", this.wantedResY);
		this.currentResolutionText.text = this.wantedResX + "x" + this.wantedResY;
		this.saveSettings();
	}

	public void ShowResolutionOptions()
	{
		if (this.resolutionsPanelParent.activeSelf)
		{
			this.resolutionsPanelParent.SetActive(false);
		}
		else
		{
			this.resolutionsPanelParent.SetActive(true);
		}
	}

	/// <summary>
	/// row picks the row: 0 is AA, 1 is AF, 2 is fullscreen and 3 is vsync. Rows 2 and 3 toggle, so
	/// right and left act alike there. Any other value only saves.
	/// </summary>
	public void goright(int row)
	{
		if (row != 0)
		{
			if (row != 1)
			{
				if (row != 2)
				{
					if (row == 3)
					{
						this.svs = !this.svs;
						int vsoption = 0;
						if (this.svs)
						{
							vsoption = 1;
						}
						this.setsvs();
						this.vs.text = LocalizationManager.GetTermTranslation(this.fsvsoptions[vsoption]);
					}
				}
				else
				{
					this.sfs = !this.sfs;
					int fsoption = 0;
					if (this.sfs)
					{
						fsoption = 1;
					}
					this.setsfs();
					this.fs.text = LocalizationManager.GetTermTranslation(this.fsvsoptions[fsoption]);
				}
			}
			else
			{
				// Wraps forward; with three AF options, index 2 goes to 0.
				this.saf = (this.saf + 1) % this.afoptions.Length;
				this.setsaf();
				this.af.text = LocalizationManager.GetTermTranslation(this.afoptions[this.saf]);
			}
		}
		else
		{
			this.saa = (this.saa + 1) % this.aaoptions.Length;
			this.setsaa();
			this.aa.text = LocalizationManager.GetTermTranslation(this.aaoptions[this.saa]);
		}
		this.saveSettings();
	}

	public void goleft(int row)
	{
		if (row != 0)
		{
			if (row != 1)
			{
				if (row != 2)
				{
					if (row == 3)
					{
						this.svs = !this.svs;
						int vsoption = 0;
						if (this.svs)
						{
							vsoption = 1;
						}
						this.setsvs();
						this.vs.text = LocalizationManager.GetTermTranslation(this.fsvsoptions[vsoption]);
					}
				}
				else
				{
					this.sfs = !this.sfs;
					int fsoption = 0;
					if (this.sfs)
					{
						fsoption = 1;
					}
					this.setsfs();
					this.fs.text = LocalizationManager.GetTermTranslation(this.fsvsoptions[fsoption]);
				}
			}
			else
			{
				// C# remainder keeps the sign, so 0 - 1 gives -1 and is wrapped to the last index.
				this.saf = (this.saf - 1) % this.afoptions.Length;
				if (this.saf < 0)
				{
					this.saf = this.afoptions.Length - 1;
				}
				this.setsaf();
				this.af.text = LocalizationManager.GetTermTranslation(this.afoptions[this.saf]);
			}
		}
		else
		{
			// Same wrap as AF: from 0 it goes to 3, the last of the four AA options.
			this.saa = (this.saa - 1) % this.aaoptions.Length;
			if (this.saa < 0)
			{
				this.saa = this.aaoptions.Length - 1;
			}
			this.setsaa();
			this.aa.text = LocalizationManager.GetTermTranslation(this.aaoptions[this.saa]);
		}
		this.saveSettings();
	}

	/// <summary>
	/// The first slider move marks the settings as custom and saves at once. Both volumes are read
	/// from the sliders divided by 20 and passed on through sound.updatesev.
	/// </summary>
	public void sliderupdate()
	{
		if (!PlayerPrefs.HasKey("customSettings"))
		{
			PlayerPrefs.SetInt("customSettings", 1);
			PlayerPrefs.Save();
		}
		this.sev = this.ev.value / 20f;
		this.smv = this.mv.value / 20f;
		PlayerPrefs.SetFloat("_SMV", this.smv);
		PlayerPrefs.SetFloat("_SEV", this.sev);
		sound.updatesev();
	}

	public void setsounds()
	{
	}

	/// <summary>
	/// Maps the afoptions order to Unity modes: 0 is Disable, 1 is ForceEnable and 2 is Enable. Any
	/// other value leaves the mode as it is.
	/// </summary>
	public void setsaf()
	{
		if (this.saf != 0)
		{
			if (this.saf != 1)
			{
				if (this.saf == 2)
				{
					QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
				}
			}
			else
			{
				QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
			}
		}
		else
		{
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
		}
	}

	/// <summary>
	/// Maps the aaoptions index 0 to 3 onto 0, 2, 4 or 8 MSAA samples.
	/// </summary>
	public void setsaa()
	{
		if (this.saa != 0)
		{
			if (this.saa != 1)
			{
				if (this.saa != 2)
				{
					if (this.saa == 3)
					{
						QualitySettings.antiAliasing = 8;
					}
				}
				else
				{
					QualitySettings.antiAliasing = 4;
				}
			}
			else
			{
				QualitySettings.antiAliasing = 2;
			}
		}
		else
		{
			QualitySettings.antiAliasing = 0;
		}
	}

	/// <summary>
	/// Saves first so _SFS already holds the new flag, then reapplies the stored resolution, or the
	/// current one, with that flag.
	/// </summary>
	public void setsfs()
	{
		this.saveSettings();
		int width = PlayerPrefs.GetInt("_WIDTH");
		int height = PlayerPrefs.GetInt("_HEIGHT");
		if (width == 0)
		{
			width = Screen.currentResolution.width;
			height = Screen.currentResolution.height;
		}
		Screen.SetResolution(width, height, this.sfs);
	}

	/// <summary>
	/// vSyncCount 1 waits for every vertical blank; 0 turns sync off.
	/// </summary>
	public void setsvs()
	{
		if (this.svs)
		{
			QualitySettings.vSyncCount = 1;
		}
		else
		{
			QualitySettings.vSyncCount = 0;
		}
	}

	public GameObject resolutionsPanel;

	public GameObject resButtonPrefab;

	public Text currentResolutionText;

	private int fpsAccumulator;

	private int currentFps;

	private int wantedResX;

	private int wantedResY;

	private GameObject menuTransform;

	private GameObject resolutionsPanelParent;

	public bool fullScreenMode = true;

	private Camera canvasCamera;

	private Resolution[] resolutions;

	public TextMeshProUGUI aa;

	public TextMeshProUGUI af;

	public TextMeshProUGUI fs;

	public TextMeshProUGUI vs;

	public Slider mv;

	public Slider ev;

	public Slider us;

	private Resolution currentres;

	private float smv;

	private float sev;

	private int saa;

	private int saf;

	private bool sfs;

	private bool svs;

	/// <summary>
	/// The order of each options array must match the indexes handled in setsaa, setsaf and the
	/// fullscreen and vsync labels.
	/// </summary>
	public string[] aaoptions = new string[] { "Off", "2X", "4X", "8X" };

	public string[] afoptions = new string[] { "Off", "Forced Only", "On" };

	public string[] fsvsoptions = new string[] { "Disabled", "Enabled" };

	/// <summary>
	/// Entries 0, 3 and 4 are switched in OnEnable, so at least five are needed.
	/// </summary>
	public GameObject[] glist;
}
