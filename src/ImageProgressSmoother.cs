/*
 * Eases an Image's fillAmount toward the target set by SetProgress. Each frame it moves at most
 * speed units per second, so the bar grows or shrinks smoothly instead of jumping.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ImageProgressSmoother : MonoBehaviour
{
    [SerializeField]
    public float speed = 0.2f;

    private float target = 0;
    private Image image;

    void Start()
    {
        image = this.gameObject.GetComponent<Image>();
        if (image == null)
        {
            Debug.LogError("ImageProgressSmother can NOT get Image");
            return;
        }
        image.fillAmount = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (image == null)
        {
            return;
        }

        float p = image.fillAmount;
        float sub = target - p;
        // Example: speed 0.2 at 60 fps gives a step of about 0.0033, so filling from 0 to 1 takes
        // 5 seconds; the checks below stop exactly at target.
        float limit = speed * Time.deltaTime;

        if (sub == 0)
        {
            return;
        }

        if (sub > 0)
        {
            if (p + limit > target)
            {
                p = target;
            }
            else
            {
                p += limit;
            }
        }
        else
        {
            if (p - limit < target)
            {
                p = target;
            }
            else
            {
                p -= limit;
            }
        }
        image.fillAmount = p;
    }

    public void SetProgress(float p)
    {
        // Input is clamped to 0..1, e.g. 1.5 becomes 1 and -0.2 becomes 0.
        this.target = Math.Max(Math.Min(p, 1), 0);
    }
}
