using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// The client's first (and only) scene, built as Unity builds a scene from its file: objects,
    /// the game's components on them by type name, and their serialized fields. "Core" carries
    /// the start behaviour (Rambo.Core), which starts the game once the scene is awake.
    /// </summary>
    public static class FirstScene
    {
        private const string Client = "Rambo";

        /// <summary>
        /// Creates the scene's objects. Throws, naming the type, if a component of the scene is not
        /// in the client build.
        /// </summary>
        public static void Create()
        {
            var uiCamera = new GameObject("UiCamera").AddComponent<Camera>();
            uiCamera.depth = 10;
            var uiEffectCamera = new GameObject("UiEffectCamera").AddComponent<Camera>();
            uiEffectCamera.depth = 11;

            var staticCanvas = CanvasObject("StaticCanvas", "Rambo.Gui.Canvases.StaticCanvas");
            staticCanvas.AddComponent<UnityEngine.UI.CanvasScaler>();
            var dynamicCanvas = CanvasObject("DynamicCanvas", "Rambo.Gui.Canvases.DynamicCanvas");
            foreach (var container in new[] { "_temporaryContainer", "_persistentContainer", "_globalTemporaryContainer",
                "_globalPersistentContainer", "_clanGlobalTemporaryContainer", "_clanGlobalPersistentContainer" })
            {
                var child = new GameObject(container.TrimStart('_'), typeof(RectTransform));
                child.transform.SetParent(dynamicCanvas.transform, false);
                Set(dynamicCanvas.GetComponent(ClientType("Rambo.Gui.Canvases.DynamicCanvas")), container, child.transform);
            }
            CanvasObject("TopCanvas", "Rambo.Gui.Canvases.TopCanvas");

            // The world map's level content is the scene's art: a blank placeholder with the components asked of it.
            var globalMap = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("GlobalMap"));
            globalMap.transform.SetParent(new GameObject("GlobalMapRoot").transform, false);
            LayCells(globalMap, 5, 5);

            // One game camera a map kind; the camera manager keeps them by kind.
            // The manager reads its list when it wakes, so it wakes (its object turns active) once the
            // list is filled.
            var cameras = new GameObject("Cameras");
            cameras.SetActive(false);
            var cameraManager = Add(cameras, "Rambo.Common.CameraManager");
            Set(cameraManager, "_uiCamera", uiCamera);
            Set(cameraManager, "_uiEffectCamera", uiEffectCamera);
            var cameraList = (IList)Field(cameraManager, "_cameraList").GetValue(cameraManager);
            var pairType = ClientType("Rambo.Common.CameraManager+CameraPair");
            foreach (var cameraType in Enum.GetValues(ClientType("Rambo.Common.CameraType")))
            {
                var gameCamera = new GameObject(cameraType + "Camera", typeof(Camera));
                gameCamera.transform.SetParent(cameras.transform, false);
                var pair = Activator.CreateInstance(pairType, true);
                pairType.GetField("GameCamera").SetValue(pair, Add(gameCamera, "Rambo.Common.GameCamera"));
                pairType.GetField("CameraType").SetValue(pair, cameraType);
                cameraList.Add(pair);
            }
            cameras.SetActive(true);

            // The clan world map's container; its level is made into it when the player's clan appears.
            new GameObject("ClanGlobalMap");

            var eventSystem = new GameObject("EventSystem");
            eventSystem.AddComponent<UnityEngine.EventSystems.EventSystem>();
            Add(eventSystem, "Rambo.Input.EventSystemManager");

            var core = new GameObject("Core");
            var fpsMeter = Add(core, "Rambo.Utils.FpsMeter");
            Add(core, "Rambo.GameObjectManager");
            Add(core, "Elravan.Notifications.LocalNotificationManager");
            Add(core, "Rambo.Server.ProcessingQueueWatcher");
            var starter = Add(core, "Rambo.Core");
            Set(starter, "_globalMap", globalMap);
            Set(starter, "_fpsMeter", fpsMeter);
        }

        /// <summary>
        /// The world map's grid of cells as the level lays it out: a cell view a cell, ten units apart,
        /// each in the middle of the square the placement reads as that cell (cell (0, 0) from the
        /// map's origin on).
        /// </summary>
        private static void LayCells(GameObject globalMap, int width, int height)
        {
            var placement = Add(globalMap, "Rambo.Views.Behaviours.GlobalMapItemPlacement");
            var cellViewType = ClientType("Rambo.GlobalMap.CellView");
            var cells = Array.CreateInstance(cellViewType, width, height);
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    var cell = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("GlobalMapCell"));
                    cell.name = "Cell_" + (x - width / 2) + "_" + (y - height / 2);
                    cell.transform.SetParent(globalMap.transform, false);
                    cell.transform.localPosition = new Vector3((x - width / 2 + 0.5f) * 10f, 0f, (y - height / 2 + 0.5f) * 10f);
                    cells.SetValue(cell.GetComponent(cellViewType), x, y);
                }
            }
            Set(placement, "_width", width);
            Set(placement, "_height", height);
            Set(placement, "_cellSize", 10f);
            Set(placement, "_container", globalMap.transform);
            var matrixType = placement.GetType().GetNestedType("Matrix", BindingFlags.NonPublic);
            Set(placement, "_cellPositions", Activator.CreateInstance(matrixType, cells));
        }

        private static GameObject CanvasObject(string name, string canvasType)
        {
            var canvas = new GameObject(name, typeof(RectTransform));
            canvas.AddComponent<Canvas>();
            Add(canvas, canvasType);
            return canvas;
        }

        private static Component Add(GameObject gameObject, string typeName)
        {
            return gameObject.AddComponent(ClientType(typeName));
        }

        public static Type ClientType(string typeName)
        {
            var type = Type.GetType(typeName + ", " + Client);
            if (type == null)
            {
                throw new InvalidOperationException("The client build has no " + typeName + " yet");
            }
            return type;
        }

        private static void Set(Component component, string fieldName, object value)
        {
            Field(component, fieldName).SetValue(component, value);
        }

        private static FieldInfo Field(Component component, string fieldName)
        {
            return component.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        }
    }
}
