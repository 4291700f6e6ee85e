/*
 * Picks one prefab from a serialized list by comparing each entry's width/height ratio with the
 * current screen's ratio, falling back to a default prefab. It instantiates the chosen prefab
 * during Awake or Start and parents it under a configured transform. Instantiate destroys any
 * previous copy before creating the new one, so at most one instance is held at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityUtilities.Common;
 
namespace Assets.Source.UIPrefabSystem
{
    public class AspectRatioSelector : MonoBehaviour
    {
		[SerializeField]
		private GameObject defaultPrefab;

		private GameObject instance;
		[SerializeField]
		private Transform parent;

		[SerializeField]
		private List<AspectRatioPrefabVO> prefabs;

		[SerializeField]
		private readonly EInitializationSteps initializationStep = EInitializationSteps.Awake;

		public GameObject Instance
		{
			get
			{
				return instance;
			}
		}

		public bool IsInstantiated
		{
			get
			{
				return instance != null;
			}
		}


		public float UsedAspectRatio { get; private set; }

		void Awake()
		{
			if (initializationStep == EInitializationSteps.Awake)
			{
				Instantiate();
			}
		}

		void Start()
		{
			if (initializationStep == EInitializationSteps.Start)
			{
				Instantiate();
			}
		}


		/// <summary>
		/// Records the ratio and the object; when the object is null, no parenting is done, but the
		/// stored instance is still cleared.
		/// </summary>
		public void SetInstance(float aspectRatio, GameObject instance)
		{
			UsedAspectRatio = aspectRatio;
			this.instance = instance;
			if (IsInstantiated)
			{
				// Passing false keeps the prefab's local position, rotation and scale relative to
				// the new parent.
				instance.transform.SetParent(parent, false);
			}
		}


		public GameObject GetInstance()
		{
			return instance;
		}

		public void Instantiate()
		{
			DestroyInstance();
			float currentAspectRatio = (float) Screen.width / (float) Screen.height;
            GameObject newPrefab = GetPrefab(currentAspectRatio);
			instance = GameObject.Instantiate(newPrefab);
			SetInstance(currentAspectRatio, instance);
		}

		public void DestroyInstance()
		{
			if (instance != null) {
				GameObject.Destroy(instance);
                instance = null;
            }
		}

		/// <summary>
		/// Nearest ratio wins, and ties keep the earlier entry; for example, at 1.78 with 4:3
		/// (1.33) and 16:10 (1.6), 16:10 is picked. An empty list yields defaultPrefab.
		/// </summary>
		public GameObject GetPrefab(float aspectRatio)
		{
			float smallestDifference = float.MaxValue;
			GameObject prefab = defaultPrefab;
			foreach (AspectRatioPrefabVO prefabVO in prefabs)
			{
				float instanceAspectRatio = prefabVO.GetAspectRatio();
				float ratioDifference = Mathf.Abs(aspectRatio - instanceAspectRatio);
				if (ratioDifference == 0)
				{
					//exact match found so it cant be better than this one
					return prefabVO.Prefab;
				}
				if (ratioDifference < smallestDifference)
				{
					smallestDifference = ratioDifference;
					prefab = prefabVO.Prefab;
				}
			}
			return prefab;
		}


		public IEnumerable<AspectRatioPrefabVO> GetPrefabs()
		{
			return prefabs;
		}

		#region nested classes

		[Serializable]
		public class AspectRatioPrefabVO
		{
			public int Width;
			public int Height;
			public GameObject Prefab;

			public float GetAspectRatio()
			{
				// Float division, so 16 by 9 gives about 1.78 rather than integer 1.
				return (float) Width/ (float) Height;
			}
		}

		#endregion
	}
}
