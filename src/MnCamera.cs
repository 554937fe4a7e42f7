/*
 * Switches the camera between the point transforms. Change wraps the requested index into range,
 * stores it in the saved settings, re-parents the camera pivot under that point, notifies onSnap
 * listeners and shows only the matching refPoint. Setup detaches the unparent transforms and
 * restores the saved index.
 */
using UnityEngine;
using xLib.xDictionary;
using System;

namespace xLib.xProject
{
    public class MnCamera : Singleton<MnCamera>
    {
        public Transform pivotCamera;
        public Transform[] point;
        public Transform[] unparent;
        public GameObject[] refPoint;
        [HideInInspector] public byte indexCurrent;

        public StringByte keyCamera;

        /// <summary>
        /// Starts as a no-op so Snap can invoke it without a null check.
        /// </summary>
        public Action<byte> onSnap = (byte a) => { };

        void Start()
        {
            keyCamera.Init();
        }
        public void Setup()
        {
            Debug.Log("MnCamera Setup");

            for (int i = 0; i < unparent.Length; i++)
            {
                unparent[i].SetParent(null);
            }

            indexCurrent = Singleton<MnSave>.ins.settings.Camera;
            Change(indexCurrent);
        }
        void Snap()
        {
            pivotCamera.SetParent(point[indexCurrent]);
            pivotCamera.Reset(true);
            onSnap(indexCurrent);
        }
        void SetupRefPoint()
        {
            for (int i = 0; i < this.refPoint.Length; i++)
            {
                if (refPoint[i] == null)
                    continue;

                refPoint[i].SetActive(false);
            }

            // refPoint may be shorter than point or contain gaps; such indices just leave every
            // refPoint hidden.
            if (refPoint.Length <= indexCurrent)
                return;

            if (refPoint[indexCurrent] == null)
                return;

            refPoint[indexCurrent].SetActive(true);
        }

        public void Next()
        {
            Change(indexCurrent + 1);
        }
        public void Change(int indexNext)
        {
            // Mathf.Repeat wraps both ways: with 3 points, Next from 2 asks for 3 and lands on 0,
            // and -1 gives 2.
            indexCurrent = (byte)Mathf.Repeat(indexNext, point.Length);

            Singleton<MnSave>.ins.settings.Camera = indexCurrent;

            Snap();
            SetupRefPoint();
        }
    }
}
