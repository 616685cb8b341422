// Host example: does Unity's part for a short run of the scripts in src/, through the stand-ins in
// stubs/. It boots GameMain, launches MainScene, runs three frames, loads a scene and quits.
using UnityEngine;
using UnityEngine.SceneManagement;

GameObject main = new GameObject("GameMain");
main.AddComponent<GameMain>();
new GameObject("LaunchMainScene").AddComponent<LaunchMainScene>();

main.SendMessage("Start");
for (int frame = 0; frame < 3; frame++)
{
    Time.deltaTime = 0.6f;
    Time.time += Time.deltaTime;
    main.SendMessage("Update");
    main.SendMessage("FixedUpdate");
    main.SendMessage("LateUpdate");
}
SceneManager.LoadScene("MainScene");
Object.Destroy(main);
