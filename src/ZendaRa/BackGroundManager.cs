/*
 * Drives the scene's background layers from one component, which Awake publishes in the static
 * Instance and OnDestroy clears. Start initialises each moving, tiled, random-particle and
 * looping-layer entry, so all lists and loopBackgroundConfig must be assigned. The looping layers
 * read CameraMove.Instance.ScreenWidthInWorld, so that instance must exist by then. Update then
 * advances the moving objects and particle spawners every frame. LayerScaleAndMove, called from
 * elsewhere with a camera x, recycles the looping layers, shifts the scaled layers for parallax
 * and pins the camera-following transforms.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ZendaRa
{
    public class BackGroundManager : MonoBehaviour
    {
        public static BackGroundManager Instance;

        public LoopBackgroundConfig loopBackgroundConfig;
        public MoveWithCameraObject moveWithCameraObject;

        public List<LayerScaleObject> layerScaleObjectList;

        private Vector2 screenLimit;

        public List<MovingObject> movingObjectList;

        public List<TiledGroundObject> tiledGroundObjectList;
        public List<RandomParticleObject> randomParticleObjectList;

        void Awake()
        {
            Instance = this;
        }

        void OnDestroy()
        {
            Instance = null;
        }
        
        void Start()
        {
            for (int i = 0; i < movingObjectList.Count; i++)
            {
                movingObjectList[i].Init();
            }

            for (int i = 0; i < tiledGroundObjectList.Count; i++)
            {
                tiledGroundObjectList[i].Init();
            }

            for (int i = 0; i < randomParticleObjectList.Count; i++)
            {
                randomParticleObjectList[i].Init();
            }

            for (int i = 0; i < loopBackgroundConfig.loopBackgroundLayerList.Count; i++)
            {
                loopBackgroundConfig.loopBackgroundLayerList[i].Init(CameraMove.Instance.ScreenWidthInWorld, loopBackgroundConfig.offset);
            }

            screenLimit = Utility.GetScreenWidthLimit();
        }

        void Update()
        {
            for (int i = 0; i < movingObjectList.Count; i++)
            {
                movingObjectList[i].Update();
            }

            for (int i = 0; i < randomParticleObjectList.Count; i++)
            {
                randomParticleObjectList[i].Update();
            }
        }

        public void LayerScaleAndMove(float rate, float positionx,Direction moveDirection = Direction.None)
        {

            List<LoopBackgroundLayerObject> loopBackgroundLayerObjectList = loopBackgroundConfig.loopBackgroundLayerList;
            for (int i = 0; i < loopBackgroundLayerObjectList.Count; i++)
            {
                loopBackgroundLayerObjectList[i].DoUpdate(positionx, moveDirection);
            }


            for (int i = 0; i < layerScaleObjectList.Count; i++)
            {
                LayerScaleObject scaleObject = layerScaleObjectList[i];

                // Parallax offset: local x becomes positionx * virtualDistance * 100, so a camera
                // x of 2 with virtualDistance 0.5 puts the layer root at 100. y is kept and z is
                // forced to 0.
                scaleObject.layerRoot.localPosition =
                    new Vector3(positionx * scaleObject.virtualDistance * 100, scaleObject.layerRoot.localPosition.y, 0);
            }


            Transform[] transforms = moveWithCameraObject.transformArray;
            for (int i = 0; i < transforms.Length; i++)
            {
                // Only world x follows the camera; y and z are kept.
                transforms[i].position = new Vector3(positionx, transforms[i].position.y, transforms[i].position.z);
            }
        }
    }
}
