/*
 * Runs the change from splash to game. Scene 1 loads additively with activation held back while
 * the logo shrinks and a colour screen fades. With a game splash image, activation follows on its
 * own: the splash scene's root objects, except this object's parent, move into scene 1, which
 * becomes active, and scene 0 is unloaded. Without one, activation waits for RunGameButton.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class SplashSceneLoader : MonoBehaviour {
    public Image colorScreen;
    private Image logoImageRenderer;
    public Image GameSplashImage;

    public Image progressBar;
    public GameObject betaScreen;

    private AsyncOperation op;

	// Use this for initialization
	void Awake () {
        logoImageRenderer = GetComponent<Image>();
	}

    public void LoadGame()
    {
        if(GameSplashImage == null)
        {
            StartCoroutine(EmpthyLoadRoutine());
        }
        else
        {
            StartCoroutine(GameLoadRoutine());
        }
    }
	
    IEnumerator GameLoadRoutine()
    {
        float GameTitleStart = 0;
        float FixedLerpValue = 0;
        // Activation is held, so progress stops at 0.9 until allowSceneActivation is set.
        op = SceneManager.LoadSceneAsync(1, LoadSceneMode.Additive);
        op.allowSceneActivation = false;

        yield return new WaitForSeconds(.6f);
        GameSplashImage.gameObject.SetActive(true);
        logoImageRenderer.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
        yield return new WaitForSeconds(.1f);

        // Lerp clamps t to 1. Step 1 scales 1.08 to 0.972, step 2 to 0.778, and from about the
        // tenth step the scale is zero; the remaining steps, up to about 90, only wait for fixed
        // updates.
        while (FixedLerpValue < 9)
        {
            FixedLerpValue += .1f;
            logoImageRenderer.transform.localScale = Vector3.Lerp(logoImageRenderer.transform.localScale, Vector3.zero, FixedLerpValue);
            yield return new WaitForFixedUpdate();
        }

        // Alpha falls by 0.1 per fixed step, so a fully opaque screen fades in ten steps.
        while (colorScreen.color.a > 0)
        {
            colorScreen.color = new Color(colorScreen.color.r, colorScreen.color.g, colorScreen.color.b, colorScreen.color.a - .1f);
            yield return new WaitForFixedUpdate();
        }

        GameTitleStart = Time.timeSinceLevelLoad;
        while (op.progress < 0.9f)
        {
            progressBar.fillAmount = op.progress;
            yield return null;
        }
        // If loading finished within a second of the fades, an extra 0.6 s passes before
        // activation.
        if(Time.timeSinceLevelLoad - GameTitleStart < 1)
        {
            yield return new WaitForSeconds(.6f);
        }
        op.allowSceneActivation = true;
        Analytics.CustomEvent("Step_0");
        // Waits until the activated scene has finished loading (progress reaches 1).
        while (op.progress < 1)
        {
            progressBar.fillAmount = op.progress;
            yield return null;
        }

        progressBar.fillAmount = 1;
        yield return null;

        GameObject[] rootObjects = SceneManager.GetActiveScene().GetRootGameObjects();
        for (int i = 0; i < rootObjects.Length; i++)
        {
            // Every root object except this object's parent is moved, so this object needs a
            // parent, which stays in the active scene.
            if (rootObjects[i] != gameObject.transform.parent.gameObject)
            {
                SceneManager.MoveGameObjectToScene(rootObjects[i], SceneManager.GetSceneAt(1));
            }
        }
        SceneManager.SetActiveScene(SceneManager.GetSceneAt(1));

        // At 0.05 per step, a fully opaque splash image fades out in 20 fixed steps.
        while (GameSplashImage.color.a > 0)
        {
            GameSplashImage.color = new Color(GameSplashImage.color.r, GameSplashImage.color.g, GameSplashImage.color.b, GameSplashImage.color.a - .05f);
            yield return new WaitForFixedUpdate();
        }
        yield return new WaitForFixedUpdate();
        SceneManager.UnloadSceneAsync(0);
    }

    IEnumerator EmpthyLoadRoutine()
    {
        float FixedLerpValue = 0;
        op = SceneManager.LoadSceneAsync(1, LoadSceneMode.Additive);
        op.allowSceneActivation = false;

        while (op.progress <= 0.9)
        {
            Debug.Log(op.progress);
            yield return null;
        }

        //Control de logo
        while (FixedLerpValue <= 1)
        {
            FixedLerpValue += .1f;
            logoImageRenderer.transform.localScale = Vector3.Lerp(logoImageRenderer.transform.localScale, Vector3.zero, FixedLerpValue);
            yield return new WaitForFixedUpdate();
        }

        while (colorScreen.color.a > 0)
        {
            colorScreen.color = new Color(colorScreen.color.r, colorScreen.color.g, colorScreen.color.b, colorScreen.color.a - .06f);
            yield return new WaitForFixedUpdate();
        }

        yield return new WaitForFixedUpdate();

    }

    /// <summary>
    /// op is assigned only in LoadGame, so this must run after it.
    /// </summary>
    public void RunGameButton()
    {
        op.allowSceneActivation = true;
        betaScreen.gameObject.SetActive(false);
    }
}
