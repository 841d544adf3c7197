/*
 * Runs a vehicle's nitro boost, using a UI fill image as its gauge. Entering a trigger tagged
 * "nitro" fills the gauge, starts the boost and brightens the ambient light, and leaving it stops
 * the filling, deactivates the pickup and dims the light half a second later. While the boost is
 * on, Update drains the gauge and FixedUpdate widens the main camera's view toward EndLook and
 * shows both afterburners. When it is off, the view eases back to startLook. The public button
 * methods start and stop the boost.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleNitro : MonoBehaviour {

      /// <summary>
      /// The camera field of view at rest and its widest value during a boost.
      /// </summary>
      public float startLook, EndLook;
      private bool NitroClicked;
      public Image nitrobar;
      private bool isnitrobarfilling;
      private bool isnitrofinish;
      private GameObject Car1AfterBurner1, Car1AfterBurner2;

      private GameObject Nitrobutton1;
      private Rigidbody m_rigidbody;

      private bool isNitro, isambient;


      void Awake()
      {
          // Found by name across the scene, so Start needs both objects to exist.
          Car1AfterBurner1 = GameObject.Find ("Afterburner1");
          Car1AfterBurner2 = GameObject.Find ("Afterburner2");
      }

      void Start()
      {

            isnitrofinish = true;

           Car1AfterBurner1.SetActive (false);
           Car1AfterBurner2.SetActive (false);
        }


      void OnEnable()
      {
            m_rigidbody = GetComponent<Rigidbody>();
        }

      void Update()
      {

            if (isnitrobarfilling == true)
            {
                if(nitrobar.fillAmount < 1f)
                {
                    // At 35 per second on a 0 to 1 gauge, filling takes roughly 1/35 of a second.
                    // Image keeps fillAmount within 0 to 1.
                    nitrobar.fillAmount += 35f * Time.deltaTime;
                }
            }

            // Runs whenever the gauge is exactly empty, but isnitrofinish is cleared by the call,
            // so it ends the boost once per pickup or button press rather than every frame.
            if (nitrobar.fillAmount == 0 && isnitrofinish == true)
            {
                NitroButtonClickedUp1();
            }

            if (isambient == true)
            {
                // Brightening runs at 5 per second up to a cap of 3, and dimming runs at 2 per
                // second down to a floor of 1. Going from 1 to 3 takes 0.4 s, and coming back
                // takes 1 s.
                RenderSettings.ambientIntensity += 5.0f * Time.deltaTime;
            }

            if ((isambient == true) && (RenderSettings.ambientIntensity >= 3.0f))
            {
                RenderSettings.ambientIntensity = 3f;
            }

            if (isambient == false)
            {
                RenderSettings.ambientIntensity -= 2.0f * Time.deltaTime;
            }

            if ((isambient == false) && (RenderSettings.ambientIntensity < 1f))
            {
                RenderSettings.ambientIntensity = 1f;
            }

            if (NitroClicked == true)
            {
                // Draining at 0.3 per second, a full gauge lasts about 3.3 s before the empty
                // check ends the boost.
                nitrobar.fillAmount -= 0.3f * Time.deltaTime;
            }
        }


      void FixedUpdate()
      {

                    if(NitroClicked == true)
                    {
                        isNitro = true;

                            // Widens at 40 degrees per second. For example, 60 to 80 takes 0.5 s.
                            if(Camera.main.fieldOfView < EndLook)
                            {
                                Camera.main.fieldOfView += 40f * Time.deltaTime;
                            }
                            if (Camera.main.fieldOfView > EndLook)
                            {
                                Camera.main.fieldOfView = EndLook;
                            }

                        Car1AfterBurner1.SetActive (true);
                        Car1AfterBurner2.SetActive (true);
                    }
                     if(NitroClicked == false)
                    {
                        isNitro = false;

                        Car1AfterBurner1.SetActive (false);
                        Car1AfterBurner2.SetActive (false);
                    }
                    // Narrows at 60 degrees per second, faster than it widens.
                    if ((Camera.main.fieldOfView > startLook) && (isNitro == false))
                    {
                        Camera.main.fieldOfView -= 60f * Time.deltaTime;
                    }
                  if ((Camera.main.fieldOfView < startLook) && (isNitro == false))
                    {
                      Camera.main.fieldOfView = startLook;
                    }
        }


      public void NitroButtonClickedDown1()
    {
            // A press on an empty gauge starts nothing. Setting isnitrofinish re-arms the empty
            // check so it can end this boost.
            NitroClicked = nitrobar.fillAmount > 0;
            isnitrofinish = true;
        }
      public void NitroButtonClickedUp1()
    {
            NitroClicked = false;
            isnitrofinish = false;
        }


      void OnTriggerEnter(Collider other)
      {

            // A pickup starts the boost with no button press. Only the mesh is hidden, so the
            // object stays active and its exit still fires.
            if (other.GetComponent<Collider>().tag.Equals("nitro"))
            {
                isnitrobarfilling = true;
                nitrobar.enabled = true;
                NitroClicked = true;  
                isambient = true;
                isnitrofinish = true;

                if(other.gameObject.tag.Equals ("nitro"))
                {
                    other.gameObject.GetComponent<MeshRenderer>().enabled = false;
                }
            }
        }

      void OnTriggerExit(Collider other)
      {

            if (other.gameObject.tag.Equals ("nitro"))
            {

                isnitrobarfilling = false;

                // Deactivated so the same pickup cannot trigger again.
                other.gameObject.SetActive (false);

                // Invoke looks up the method by its name string, so renaming ambientintensity
                // stops the dimming.
                Invoke ("ambientintensity", 0.5f);
            }
        }
        public void ambientintensity()
      {
            isambient = false;
        }
    }
