/*
 * Keeps one persistent object that plays background music and changes scenes by build index. The
 * first instance to wake is stored and kept across loads, and later copies destroy themselves. The
 * transition coroutines play the camera's CameraOut animation, wait one second and then load the
 * next or the same scene. Callers must start them themselves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public AudioClip[] songs;

    public static GameManager instance;
    private AudioSource audioSource;
    private AudioClip currentSong;

    private void Awake()
    {
        if (instance == null)
        { //first time
            instance = this;
        }
        else
        {
            Destroy(this.gameObject);
            return;
        }

        DontDestroyOnLoad(this);

        audioSource = GetComponent<AudioSource>();

        RandomizeSong();
    }

    public IEnumerator LoadNextLevel()
    {
        Camera.main.GetComponent<Animator>().Play("CameraOut");
        yield return new WaitForSeconds(1f);
        RandomizeSong();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void StartGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public IEnumerator ResetLevel()
    {
        Camera.main.GetComponent<Animator>().Play("CameraOut");
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void GoCredits()
    {
        SceneManager.LoadScene(6);
    }

    private void RandomizeSong()
    {
        // With int arguments the upper bound is excluded, so any clip may be picked. If the pick
        // equals the current song, playback carries on uninterrupted.
        AudioClip song = songs[Random.Range(0, songs.Length)];
        if(song != currentSong)
        {
            audioSource.clip = song;
            currentSong = song;
            audioSource.Play();
        }
    }
}
