// The hero-car prefabs "Car_prefabs/<name>": the player's car that CarSettingsScript instantiates in Gameplay.
using System;
using UnityEngine;
using static GameHost.SceneKit;

namespace GameHost
{
	static class HeroCar
	{
		/// <summary>The car (tag "Player") with its body, wheels and the trigger children the scripts tell apart by
		/// tag or name: "GateTrigger" (checkpoints), "NearMiss", "RotationHandler", "FrontDetection" (traffic
		/// triggers) and "rearcollider" (cops keep off the rear). Cars later in the sequence are faster.</summary>
		public static GameObject Build(string name)
		{
			int index = Array.IndexOf(GameVariables.carSequence, name);
			GameObject car = Make(name);
			car.tag = "Player";
			Rigidbody rb = car.AddComponent<Rigidbody>();
			car.AddComponent<BoxCollider>();
			VehicleParent vp = car.AddComponent<VehicleParent>();
			vp.rb = rb;
			vp.topSpeed = 25 + index;

			MeshRenderer body = Add<MeshRenderer>("Car_Body", car.transform);
			body.sharedMaterial = new Material { name = name + "_Body" };
			Material rimMaterial = new Material { name = name + "_Rim" };
			vp.wheels = new Transform[wheelNames.Length];
			for (int i = 0; i < wheelNames.Length; i++) {
				Transform wheel = Make(wheelNames[i], car.transform).transform;
				wheel.localPosition = new Vector3(i % 2 == 0 ? -0.8f : 0.8f, 0.3f, i < 2 ? 1.3f : -1.3f);
				wheel.gameObject.AddComponent<NewWheelRotation>();
				// HeroCarProperty paints the rim through wheels[0]'s grandchild.
				Add<MeshRenderer>("Rim", Make("Rim Collider", wheel).transform).sharedMaterial = rimMaterial;
				vp.wheels[i] = wheel;
			}
			Fill(vp);		// explosionHeroCar, sparks, sparks1
			car.AddComponent<BasicInput>();
			car.AddComponent<HeroCarProperty>().carBoyMesh = body;
			DamageReceiver damage = car.AddComponent<DamageReceiver>();
			damage.carBodyMesh = body;
			damage.smoke = Add<ParticleSystem>("smoke", car.transform);
			car.AddComponent<HeroCarWobble>();
			car.AddComponent<HeroCarSpawn>();
			car.AddComponent<DestinationPointer>();	// the HUD arrow points from the car to the destination

			Part(car, "GateTrigger", new Vector3(0, 0.5f, 0), true).tag = "GateTrigger";
			NearMissScript nearMiss = Part(car, "NearMiss", new Vector3(0, 0.5f, 0), true).AddComponent<NearMissScript>();
			nearMiss.nearHitMiss = Make("NearMissUI", car.transform).AddComponent<NearMissUIScript>();
			nearMiss.nearHitMiss.gameObject.SetActive(false);
			Part(car, "RotationHandler", new Vector3(0, 0.5f, 0), true).AddComponent<HeroCarRotationHandler>();
			Part(car, "FrontDetection", new Vector3(0, 0.5f, 2.5f), true);
			Part(car, "rearcollider", new Vector3(0, 0.5f, -2.2f), false).tag = "Player";
			return car;
		}

		/// <summary>A child of the car holding a box collider, a trigger or not.</summary>
		internal static GameObject Part(GameObject car, string name, Vector3 at, bool trigger)
		{
			GameObject go = Make(name, car.transform);
			go.transform.localPosition = at;
			go.AddComponent<BoxCollider>().isTrigger = trigger;
			return go;
		}
	}
}
