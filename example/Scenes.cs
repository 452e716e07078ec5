// The start does the engine's part: this file builds in code the scenes that the Unity editor would
// hold, with the names, parents, components, field values, prefabs and button wiring that the
// scripts expect.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class Scenes
    {
        /// <summary>The game's scene. Its objects' Start runs in the first frame.</summary>
        public static void Game()
        {
            Engine.Reset();
            GameObject managerObject = new GameObject("GameManager");
            GameManager manager = managerObject.AddComponent<GameManager>();
            managerObject.AddComponent<Timer>();
            managerObject.AddComponent<PlatformMove>();
            RandomFieldGenerator random = managerObject.AddComponent<RandomFieldGenerator>();
            managerObject.AddComponent<GameLevels>();
            RateInit rate = managerObject.AddComponent<RateInit>();
            Perks perks = managerObject.AddComponent<Perks>();
            managerObject.AddComponent<AudioSource>();

            GameObject player = new GameObject("Player") { tag = "Player" };
            player.AddComponent<Constraints>();
            Move_mobile mover = player.AddComponent<Move_mobile>();
            mover.speed = 360f;
            Child(player, "cubeRed").transform.localPosition = new Vector3(0, -0.5f, 0);
            Child(player, "cubeBlue").transform.localPosition = new Vector3(0, 0.5f, 0);
            Child(player, "cubeGold").transform.localPosition = new Vector3(-0.5f, 0, 0);
            Child(player, "cubeOrange").transform.localPosition = new Vector3(0.5f, 0, 0);
            Child(player, "cubePink").transform.localPosition = new Vector3(0, 0, 0.5f);
            Child(player, "cubeGreen").transform.localPosition = new Vector3(0, 0, -0.5f);

            new GameObject("DustParticle").AddComponent<ParticleSystem>();
            new GameObject("Persistence").AddComponent<Persistence>().canAskForRate = true;
            Child(new GameObject("MagnetGame"), "CubeMagnet");

            GameObject cameraTarget = new GameObject("cameraTarget");
            cameraTarget.AddComponent<CameraMovement>();
            GameObject camera = Child(cameraTarget, "Camera");
            camera.transform.localPosition = new Vector3(0, 6, -6);
            rotateAround orbit = camera.AddComponent<rotateAround>();
            orbit.center = cameraTarget.transform;
            camera.AddComponent<Animator>();

            GameObject canvas = new GameObject("Canvas");
            Animator canvasAnimator = canvas.AddComponent<Animator>();
            AnimationEvents events = canvas.AddComponent<AnimationEvents>();
            canvasAnimator.AddEvent("Load Level", "LoadLevel");
            canvasAnimator.AddEvent("ResetLevel", "ResetLevel");
            canvasAnimator.AddEvent("LoadNextLevel", "LoadNextLevel");
            canvasAnimator.AddEvent("SelectToMain", "ShowMainMenu");
            canvasAnimator.AddEvent("CompleteHitToMain", "ShowMainMenu");
            canvasAnimator.AddEvent("ShowMainMenu", "ShowMainMenu");
            canvasAnimator.AddEvent("GiveAMinute", "GiveAMinute");
            canvasAnimator.AddEvent("LevelCompleted", "LevelCompleted");
            canvasAnimator.AddEvent("ShowStore", "ShowStore");

            events.mainMenu = Child(canvas, "MainMenu");
            Button(events.mainMenu, "Play", manager.ClickedPlayButton);
            Button(events.mainMenu, "Freemode", random.LoadRandomLevel);
            Button(events.mainMenu, "Store", manager.ShowStore);

            events.gamePanel = Child(canvas, "GamePanel");
            Button(events.gamePanel, "ArrowUp", mover.ArrowUp);
            Button(events.gamePanel, "ArrowDown", mover.ArrowDown);
            Button(events.gamePanel, "ArrowLeft", mover.ArrowLeft);
            Button(events.gamePanel, "ArrowRight", mover.ArrowRight);
            Button(events.gamePanel, "TurnLeft", manager.ClickedLeftRotateButton);
            Button(events.gamePanel, "TurnRight", manager.ClickedRightRotateButton);
            Button(events.gamePanel, "Zoom", orbit.Zoom);
            Button(events.gamePanel, "Restart", manager.ResetLevel);

            Text(canvas, "Timer");
            Button(canvas, "SlowMo", perks.TurnSlowMo);
            Button(canvas, "Lights", perks.TurnLights);
            Button(canvas, "Magnet", perks.TurnMagnet);
            foreach (string label in new[] { "SlowMoTime", "LightsTime", "MagnetTime" })
            {
                Text time = Text(canvas, label);
                time.color = new Color(1f, 1f, 1f, 0f);
                time.gameObject.AddComponent<AudioSource>();
            }
            foreach (string label in new[] { "slowMoAmountGame", "lightsAmountGame", "magnetAmountGame" })
                Text(canvas, label);

            GameObject store = Child(canvas, "StorePanel");
            store.AddComponent<AudioSource>();
            foreach (string label in new[] { "cubeCurrencyStore", "SlowMoUText", "SlowMoDuration", "SlowMoAText", "MagnetUText",
                "MagnetDurationNUnits", "MagnetAText", "LightsUText", "LightsDuration", "LightsAText" })
                Text(store, label);
            Button(store, "BuySlowMo", () => perks.BuySlowMo(50));
            Button(store, "BuyMagnet", () => perks.BuyMagnet(50));
            Button(store, "BuyLights", () => perks.BuyLights(50));
            Button(store, "UpgradeSlowMo", () => perks.LevelUp("SlowMotion"));
            Button(store, "UpgradeMagnet", () => perks.LevelUp("Magnet"));
            Button(store, "UpgradeLights", () => perks.LevelUp("Lights"));
            Button(store, "StoreBack", manager.ClickBackToMain);

            GameObject gameOver = Child(canvas, "GameOverMenu");
            Button(gameOver, "GiveAMinute", manager.GiveAMinute);
            Button(gameOver, "TimeUpRetry", manager.ResetLevel);
            Button(gameOver, "TimeUpMenu", manager.TimeUpToMainMenu);

            GameObject complete = Child(canvas, "SceneCompletePanel");
            complete.AddComponent<Animator>();
            Button(complete, "NextLevel", manager.LoadNextLevel);
            Button(complete, "CompleteRetry", manager.ResetLevel);
            Button(complete, "CompleteMenu", manager.ToMainMenu);

            rate.ratePan = Child(canvas, "RatePanel");
            Button(rate.ratePan, "Rate", rate.HitRate);
            Button(rate.ratePan, "Later", rate.HitLater);
            Button(rate.ratePan, "Never", rate.HitNever);
            rate.ratePan.SetActive(false);

            GameObject fade = Child(canvas, "Fade");
            fade.AddComponent<Animation>();
            fade.AddComponent<levelStart>();

            GameObject selection = new GameObject("LevelSelection");
            selection.AddComponent<Animator>().SetInteger("stage", 1);
            Button(selection, "Prev", manager.LeftSwitch).interactable = false;
            Button(selection, "Next", manager.RightSwitch);
            for (int i = 1; i <= 45; i++)
            {
                string level = i.ToString();
                Button(selection, "Level" + level, () => manager.LoadLev(level));
            }
            Button(selection, "FreemodeFinal", random.LoadRandomFinalLevel);
            Button(selection, "LevelsBack", manager.ClickBackToMain);

            manager.redBlock = Block("redBlock");
            manager.blueBlock = Block("blueBlock");
            manager.orangeBlock = Block("orangeBlock");
            manager.pinkBlock = Block("pinkBlock");
            manager.greenBlock = Block("greenBlock");
            manager.yellowBlock = Block("yellowBlock");
            manager.propFinish = random.aura = Engine.Prefab("aura");
            manager.propScore = Engine.Prefab("currency_cube (1)");
            manager.propScore.tag = "Prop";
            manager.propScore.AddComponent<currency_anim>();
            manager.cubePlatform = Engine.Prefab("cubePlatform");
            manager.GameCamera = cameraTarget;
            random.player = player;
        }

        /// <summary>The sandbox scene (Generation and move): a floor of 100×100 tiles and a cube that rolls.</summary>
        public static void Sandbox()
        {
            Engine.Reset();
            new GameObject("Generation").AddComponent<Generation>().floor = Engine.Prefab("floor");
            GameObject cube = new GameObject("Cube");
            cube.transform.position = new Vector3(0, 1, 0);
            cube.AddComponent<move>();
        }

        static GameObject Child(GameObject parent, string name)
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(parent.transform, false);
            return child;
        }

        static Text Text(GameObject parent, string name) => Child(parent, name).AddComponent<Text>();

        static Button Button(GameObject parent, string name, Action onClick)
        {
            Button button = Child(parent, name).AddComponent<Button>();
            button.onClick.AddListener(() => onClick());
            return button;
        }

        static GameObject Block(string name)
        {
            GameObject block = Engine.Prefab(name);
            block.AddComponent<Renderer>();
            block.AddComponent<BlockAnim>();
            return block;
        }
    }
}
