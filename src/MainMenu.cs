/*
 * Runs the title screen as GUI pages chosen by the Clientt, Host and Howto flags, checked in that
 * order and drawn only while no network session exists. Buttons flip those flags to move between
 * pages, or start a session by hosting, connecting or starting singleplayer. Update then keeps the
 * title, camera, texts and music in step with whether a session exists. Once a session exists,
 * only a Disconnect button is drawn.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MainMenu : MonoBehaviour
{
	public string ServerIP = "127.0.0.1";

	/// <summary>
	/// Parsed to an int by both Host Server and Connect, so by default both use the same port; no
	/// page shown lets the player edit it.
	/// </summary>
	public string ServerPort = "30000";

	public string Code = string.Empty;

	/// <summary>
	/// Starts true, so the first page drawn is the host/join page; its Back button clears this flag
	/// to reach the main menu.
	/// </summary>
	public bool Host = true;

	public bool Started;

	public bool Clientt;

	public bool Howto;

	public bool menu = true;

	public GUISkin customSkin;

	public GUITexture Title;

	public GUITexture blub;

	public GUIText vText;

	public GUIText pText;

	public AudioClip select;

	public virtual void OnGUI()
	{
		GUI.skin = customSkin;
		if (Network.peerType == NetworkPeerType.Disconnected)
		{
			if (Clientt)
			{
				ServerIP = GUI.TextField(new Rect(200f, 270f, 400f, 20f), ServerIP, 40);
				if (GUI.Button(new Rect(200f, 300f, 400f, 20f), "Connect"))
				{
					// Uses ServerPort, the port the Host Server button listens on, so a host and a
					// client with default values meet on the same port.
					Network.Connect(ServerIP, UnityBuiltins.parseInt(ServerPort));
					Title.enabled = false;
					this.camera.enabled = false;
					Clientt = false;
				}
				if (GUI.Button(new Rect(200f, 330f, 400f, 20f), "Back"))
				{
					Clientt = false;
				}
			}
			else
			{
				if (Host)
				{
					if (GUI.Button(new Rect(200f, 270f, 400f, 20f), "Host Server"))
					{
						// Allows up to 32 connections; the false argument turns off NAT
						// punchthrough.
						Network.InitializeServer(32, UnityBuiltins.parseInt(ServerPort), false);
						Title.enabled = false;
						this.camera.enabled = false;
					}
					if (GUI.Button(new Rect(200f, 300f, 400f, 20f), "Join Server"))
					{
						Clientt = true;
					}
					if (GUI.Button(new Rect(200f, 330f, 400f, 20f), "Back"))
					{
						Host = false;
					}
				}
				else
				{
					if (Howto)
					{
						if (GUI.Button(new Rect(200f, 270f, 400f, 20f), "WASD = Walk"))
						{
						}
						if (GUI.Button(new Rect(200f, 300f, 400f, 20f), "Left Click = Attack/Interact"))
						{
						}
						if (GUI.Button(new Rect(200f, 330f, 400f, 20f), "Right Click = Pickup"))
						{
						}
						if (GUI.Button(new Rect(200f, 360f, 400f, 20f), "Back"))
						{
							Howto = false;
						}
					}
					else
					{
						// These class buttons use automatic layout, so they stack from the
						// top-left corner, apart from the fixed-position buttons. Each stores the
						// chosen class under the "clas" key as 1, 2 or 3, and the last click wins.
						if (GUILayout.Button("Tank"))
						{
							AudioSource.PlayClipAtPoint(select, base.transform.position);
							PlayerPrefs.SetInt("clas", 1);
						}
						if (GUILayout.Button("Damage"))
						{
							AudioSource.PlayClipAtPoint(select, base.transform.position);
							PlayerPrefs.SetInt("clas", 2);
						}
						if (GUILayout.Button("Support"))
						{
							AudioSource.PlayClipAtPoint(select, base.transform.position);
							PlayerPrefs.SetInt("clas", 3);
						}
						if (GUI.Button(new Rect(200f, 270f, 400f, 20f), "Singleplayer"))
						{
							// Listens on fixed port 30001, which differs from the default
							// ServerPort of 30000.
							Network.InitializeServer(32, 30001, false);
							Title.enabled = false;
							this.camera.enabled = false;
						}
						if (GUI.Button(new Rect(200f, 300f, 400f, 20f), "Multiplayer"))
						{
							Host = true;
						}
						if (GUI.Button(new Rect(200f, 330f, 400f, 20f), "How to Play"))
						{
							Howto = true;
						}
						if (GUI.Button(new Rect(200f, 360f, 400f, 20f), "Exit"))
						{
							Application.Quit();
						}
					}
				}
			}
		}
		else if (GUILayout.Button("Disconnect"))
		{
			// Disconnect restores the title and camera at once; after that, Update keeps them on
			// for as long as no session exists.
			Network.Disconnect();
			Title.enabled = true;
			this.camera.enabled = true;
		}
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// Runs every frame, so the menu visuals come back on as soon as the peer type returns to
		// Disconnected, and stay off while a session exists.
		if (Network.peerType == NetworkPeerType.Disconnected)
		{
			Title.enabled = true;
			this.camera.enabled = true;
			blub.enabled = true;
			vText.enabled = true;
			this.audio.volume = 0.2f;
			pText.enabled = false;
			// Pans right at 2 units per second. Once x passes 320 it snaps back to 225, for
			// example from 320.03 to 225, so the pan loops about every 47.5 seconds.
			if (this.transform.position.x <= 320f)
			{
				Vector3 vector = this.transform.position;
				vector.x += Time.deltaTime * 2;
				this.transform.position = vector;
			}
			else
			{
				Vector3 vector = this.transform.position;
				vector.x = 225;
				this.transform.position = vector;
			}
		}
		else
		{
			Title.enabled = false;
			this.camera.enabled = false;
			this.audio.volume = 0;
			blub.enabled = false;
			vText.enabled = false;
			pText.enabled = true;
			// Resets the pan so that the next visit to the menu starts from 225.
			Vector3 vector = this.transform.position;
			vector.x = 225;
			this.transform.position = vector;
		}
	}
}
