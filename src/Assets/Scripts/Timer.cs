using UnityEngine;

/// <summary>
/// Counts gameTime down once waitTime runs out, speeding rock throwers up at 80 and 40 and ending
/// the game at 0.
/// </summary>
public class Timer : Pausable
{
    public SpriteText timerText;
    public float gameTime = 90;
    public AudioManager audioManager;
    public GameObject rockThrowers;
	public Background backgroundScript;
	public FadeCamera fadeCamera;
	
	//Remember the start of the game
	private float waitTime = 4;
	
	//Remember how far through the game we are
	private bool slowSpeed = true;
	private bool paused = false;
	private bool mediumSpeed = false;
	private bool fastSpeed = false;
	private bool playCountDownSound = false;
	private bool millStopped = false;

    public void Start()
    {
        audioManager = GameObject.Find("Audio Manager").GetComponent<AudioManager>();
    }

    public void Update()
	{        
		if (!Application.isLoadingLevel && !paused)
		{
	        //Remeber the game doesn't begin straight away
			if (waitTime > 0)
			{
				// Any overshoot below zero is dropped, not taken off gameTime.
				waitTime -= Time.deltaTime;
			}
			
			else
			{
	    	    //Update the Game Timer
		        gameTime -= Time.deltaTime;
		        // The cast truncates, so 13.7 shows 13.
		        timerText.Text = "" + (int)gameTime;
				
			    //Set the count down to GO!
                if (playCountDownSound == false && gameTime <= 14)
                {
                    audioManager.playCountDown = true;
                    playCountDownSound = true;
                }
				
				//If we're at the start and the game time is below 80
				//then speed up the rocks from the Rock Thrower's
				//move
				
				if (slowSpeed == true)
				{
					// The flags make each speed-up happen once. Only one branch runs per frame, so
					// crossing 80 and 40 together delays the second to the next frame.
					if (gameTime <= 80)
					{
						foreach(GameObject rockThrower in GameObject.FindGameObjectsWithTag("Rock Thrower"))
				        {
						    // Every tagged object needs a child named "Rock Thrower" with a
						    // RockThrower component.
						    rockThrower.transform.FindChild("Rock Thrower").GetComponent<RockThrower>().speedUp();
					    }
						slowSpeed = false;
						mediumSpeed = true;
					}
				}
				
				//Otherwise if we're at the half way and it's time to go a bit faster
				else if (mediumSpeed == true)
				{
					if (gameTime <= 40)
					{
						foreach(GameObject rockThrower in GameObject.FindGameObjectsWithTag("Rock Thrower"))
				        {
						    rockThrower.transform.FindChild("Rock Thrower").GetComponent<RockThrower>().speedUp();
					    }
						mediumSpeed = false;
						fastSpeed = true;
					}
				}
				
				//Stop the mill's rotation at the very end so the game has more peace
				if (gameTime <= 2 && !millStopped)
				{
					backgroundScript.StartCoroutine("stopMill");
					millStopped = true;
				}	
				
		        //When the time's up then stop the game
		        if (gameTime <= 0)
		        {
	                gameOver();
		        }
	        }    
		}
	}
	
    public override void pause()
    {
        paused = true;
    }

    public override void unpause()
    {
        paused = false;
    }

    private void gameOver()
    {
		fadeCamera.StartCoroutine("fadeToFromBlack");
		rockThrowers.SetActiveRecursively(false);
		// Deactivating this object stops Update, so gameOver runs once.
		gameObject.SetActiveRecursively(false);
    }
}
