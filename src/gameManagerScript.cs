/*
 * Times the round and, at game over, compares the time with the saved entries. Update adds 0.1 s
 * to tempo for each interval of real time that has passed and shows it. setGameOver, which
 * earthScript calls, loads the saved games, finds the lowest score and shows one of two panels
 * depending on whether tempo beats it. After that, pressing Start saves a new entry with the typed
 * name if the time was a winner, then reloads MainScene.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class gameManagerScript : MonoBehaviour {
    private float startTime;
    private float timeNow;
    private float interval = 0.1f;
    private float tempo;
    public Text timeLabel;
    public GameObject gameOverPanel;
    public GameObject foiOMelhorPanel;
    public GameObject naoFoiOMelhor;
    public InputField textField;
    public Text bestScoreLabel;
    public Text currentScoreLabel;
    public Text currentWinnerLabel;



    private bool gameOver;
    private bool weHaveAWinner;


    void Start () {
        startTime = Time.realtimeSinceStartup;

        
	}

    public void setGameOver() {

        gameOverPanel.SetActive(true);
        gameOver = true;
        weHaveAWinner = false;
        SaveLoad.Load();
        Debug.Log(SaveLoad.savedGames.Count);
        // Starts high, so any saved score up to 500000 replaces it; with no entries it stays at
        // 500000 with an empty name.
        float lowerValue = 500000.0f;
        string lowerName = String.Empty;
        if (SaveLoad.savedGames.Count > 0)
        {

            for (int i = 0; i < SaveLoad.savedGames.Count; i++)
            {

                // Because of <=, on a tie the later entry's name is the one shown.
                if (SaveLoad.savedGames[i].score <= lowerValue)
                {
                    lowerValue = SaveLoad.savedGames[i].score;
                    lowerName = SaveLoad.savedGames[i].name;
                }
            }

        }
        else
        {
            weHaveAWinner = true;
        }

        // Only a strictly lower time wins. Example: with a best of 12.3 and a tempo of 11.9 the
        // player wins; a tempo of 12.3 does not.
        if (tempo < lowerValue)
        {
            weHaveAWinner = true;
        }

        if (weHaveAWinner)
        {
            foiOMelhorPanel.SetActive(true);
		currentWinnerLabel.text = "Tempo: " + tempo;
           
        }
        else {
            naoFoiOMelhor.SetActive(true);
            currentScoreLabel.text = "Tempo: " + tempo;
            bestScoreLabel.text = "Melhor: "+lowerName+": "+lowerValue;
        }
    
    
    }
	
	// Update is called once per frame
	void Update () {
        timeNow = Time.realtimeSinceStartup;

        if (!gameOver)
        {
            while (timeNow > startTime + interval)
            {
		// Adds one interval for each interval of real time that passed, so a long frame counts every tick in it.
		tempo += interval;
                timeLabel.text = "Tempo: " + tempo;
                startTime += interval;
            }
        }
        else {
             if (Input.GetAxisRaw("Start") != 0)
            {

                if(weHaveAWinner){
                    SaveLoad.currentSavedGame = new ScoreDataScript(textField.text, tempo);
                    // Reloads just before saving, so the new entry is appended to the stored list.
                    SaveLoad.Load();
                    SaveLoad.Save();
                }
                    Application.LoadLevel("MainScene");

                } 
            }
	}
   }
