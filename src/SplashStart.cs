/*
 * Handles joining for four pads: A on pad p joins slot p-1, B leaves, and Start with anyone joined
 * begins the match. doStart builds each joined player from the prefab and gives it four random
 * abilities bound to A, B, X and Y. It then leaves the player inactive under the persistent
 * Players object and loads MovementTest, where LoadOver reactivates it.
 */
using UnityEngine;
using System;
using System.Reflection;
using System.Collections.Generic;

public class SplashStart : MonoBehaviour
{
	private const int nPlayers = 4;
	public GameObject prefab_player;
	public Transform[] spawnpoints;
	public bool[] connected;
	private int nConnected;
	public AbilityList abilityList;

	// Use this for initialization
	void Start ()
	{
		if( spawnpoints.Length != nPlayers )
		{
			throw new NotImplementedException();
		}

		if( prefab_player == null )
		{
			throw new NotImplementedException();
		}

		connected = new bool[nPlayers];
		nConnected = 0;

	}

	private void Update()
	{
		// i is the zero-based slot, and p is the one-based pad number used in button names such as
		// A1.
		for( int i = 0, p = 1; i < nPlayers; ++i, ++p )
		{
			if( Input.GetButtonDown( "A" + p ) && !connected[i]  )
			{
				++nConnected;
				connected[i] = true;
				Menu.instance.ConnectedPlayer(i);
				SoundFXPlayer.instance.PlaySound( "FightFX - pressA", Camera.main.transform.position );
			}

			if( Input.GetButtonDown( "B" + p ) && connected[i]  )
			{
				Menu.instance.DisconnectedPlayer( i );
				--nConnected;
				connected[i] = false;
				SoundFXPlayer.instance.PlaySound( "FightFX - pressB", Camera.main.transform.position );
			}

			if( Input.GetButtonDown( "Start" + p ) )
			{
				SoundFXPlayer.instance.PlaySound( "FightFX - pressSTART", Camera.main.transform.position );

				// The Start sound plays even when nobody has joined, but the scene change does not
				// happen then.
				if( nConnected < 1 )
					continue;

				doStart();
			}
		}
	}

	/// <summary>
	/// Reflection adds a component of the runtime type and copies only its public fields, so
	/// properties and private state keep their defaults.
	/// </summary>
	T CopyComponent<T>( T original, GameObject destination ) where T : Component
	{
		Type type = original.GetType();
		Component copy = destination.AddComponent( type );
		FieldInfo[] fields = type.GetFields();

		foreach( FieldInfo field in fields )
		{
			field.SetValue( copy, field.GetValue( original ) );
		}

		return copy as T;
	}

	void doStart()
	{
		GameObject loadOver = GameObject.Find("Players");
		LoadOver lo = loadOver.GetComponent<LoadOver>();
		for( int i = 0, p = 1; i < nPlayers; ++i, ++p )
		{
			if( !connected[i] )continue;
			
			GameObject player = Instantiate( prefab_player, spawnpoints[i].position, Quaternion.identity ) as GameObject;
			player.tag = "Player_" + p;
			player.GetComponent<CharacterMove>().SetID(p);
			player.GetComponent<XController>()._playerId = p;

			lo.players.Add( player );

			List<Ability> r = abilityList.GetRandomAbilities(4);
			int xButtonsIndex = 0;
			XButton[] xButtons = { XButton.A, XButton.B, XButton.X, XButton.Y };
			foreach( Ability a in r )
			{
				Ability copy = CopyComponent(a, player);
				copy.Button = xButtons[xButtonsIndex];
				++xButtonsIndex;
			}
			
			// Disabled and parented so the player carries over the load unseen.
			player.SetActive(false);
			player.transform.parent = loadOver.transform;
		}
		
		Application.LoadLevel("MovementTest");
	}
}
