/*
 * Drives UI and effect components by hand, as the engine would: each test makes GameObjects, adds
 * components (AddComponent runs Awake at once), sends frame methods with SendMessage and sets
 * Time. It then checks fields, transforms, captured log lines, or whether GameObject.Find still
 * sees an object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Engine;

public class ComponentTests
{
    [Fact]
    public void DragEventsRunEachRegistrationOnce()
    {
        DragEventHandler handler = new GameObject("Drag").AddComponent<DragEventHandler>();
        PointerEventData data = new PointerEventData();
        List<PointerEventData> seen = new List<PointerEventData>();
        void Seen(PointerEventData eventData) => seen.Add(eventData);
        void SendAll()
        {
            handler.OnBeginDrag(data);
            handler.OnDrag(data);
            handler.OnEndDrag(data);
            handler.OnDrop(data);
        }

        // Before any registration SendAll must add nothing, so the later counts hold only what
        // follows.
        SendAll();
        // Begin drag is registered twice, and the expected 5 is four events plus the second begin
        // registration: duplicate registrations are each expected to run.
        handler.AddOnBeginDrag(Seen);
        handler.AddOnBeginDrag(Seen);
        handler.AddOnDrag(Seen);
        handler.AddOnEndDrag(Seen);
        handler.AddOnDrop(Seen);
        SendAll();
        Assert.Equal(5, seen.Count);
        Assert.All(seen, eventData => Assert.Same(data, eventData));

        // One removal per registration leaves one begin registration, so the next SendAll adds
        // exactly one entry (5 → 6). Removing the drop callback a second time must neither throw
        // nor change anything.
        handler.RemoveOnBeginDrag(Seen);
        handler.RemoveOnDrag(Seen);
        handler.RemoveOnEndDrag(Seen);
        handler.RemoveOnDrop(Seen);
        handler.RemoveOnDrop(Seen);
        SendAll();
        Assert.Equal(6, seen.Count);

        // Destroy runs OnDestroy on the handler; later direct calls must then reach no callback,
        // keeping the count at 6.
        Object.Destroy(handler.gameObject);
        SendAll();
        Assert.Equal(6, seen.Count);
    }

    [Fact]
    public void ProgressMovesBySpeedAndStopsOnTheClampedTarget()
    {
        GameObject go = new GameObject("Progress");
        Image image = go.AddComponent<Image>();
        image.fillAmount = 0.7f;
        // The Image is added first with a fill of 0.7, so the test can see Start reset it to 0.
        ImageProgressSmoother smoother = go.AddComponent<ImageProgressSmoother>();
        go.SendMessage("Start");
        Assert.Equal(0, image.fillAmount);

        // With deltaTime 1 the fill moves 0.2 per Update: 0 → 0.2 → 0.4 → 0.6, held at the 0.5
        // target. Targets are clamped to 0..1, so 2 ends at 1 and -1 at 0; ten frames are more
        // than the five each needs.
        Time.deltaTime = 1;
        smoother.SetProgress(0.5f);
        go.SendMessage("Update");
        Assert.Equal(0.2f, image.fillAmount, 5);
        go.SendMessage("Update");
        go.SendMessage("Update");
        Assert.Equal(0.5f, image.fillAmount);
        smoother.SetProgress(2);
        for (int frame = 0; frame < 10; frame++)
            go.SendMessage("Update");
        Assert.Equal(1, image.fillAmount);
        // Going down stops on the target as well: 1 → 0.8 → 0.6 → 0.5.
        smoother.SetProgress(0.5f);
        go.SendMessage("Update");
        go.SendMessage("Update");
        go.SendMessage("Update");
        Assert.Equal(0.5f, image.fillAmount);
        smoother.SetProgress(-1);
        for (int frame = 0; frame < 10; frame++)
            go.SendMessage("Update");
        Assert.Equal(0, image.fillAmount);

        // Without an Image, Start logs an error and a later Update must not throw.
        GameObject bare = new GameObject("Progress without Image");
        bare.AddComponent<ImageProgressSmoother>();
        Assert.Contains("[Error] ImageProgressSmother can NOT get Image", Output(() => bare.SendMessage("Start")));
        bare.SendMessage("Update");
    }

    [Fact]
    public void HpBarFollowsTheClampedHpAndKeepsItsPitch()
    {
        // The camera is destroyed at the end because GameObject.Find searches a static list shared
        // by every test.
        GameObject camera = new GameObject("Main Camera");
        GameObject panel = new GameObject("Panel");
        // Both objects are named hp, and Transform.Find looks only at direct children, so the
        // inner one is reached through the outer. The asserts fit x = (hp − 1) × 0.3 and scale =
        // hp × 0.2 with hp clamped to 0..1: 0.5 gives −0.15 and 0.1.
        GameObject hpRoot = new GameObject("hp");
        GameObject hp = new GameObject("hp");
        hpRoot.transform.SetParent(panel.transform);
        hp.transform.SetParent(hpRoot.transform);
        NamePanelComponent namePanel = panel.AddComponent<NamePanelComponent>();

        namePanel.SetHp(0.5f);
        Assert.Equal(-0.15f, hp.transform.localPosition.x, 5);
        Assert.Equal(0.1f, hp.transform.localScale.x, 5);
        namePanel.SetHp(2);
        Assert.Equal(0, hp.transform.localPosition.x, 5);
        Assert.Equal(0.2f, hp.transform.localScale.x, 5);
        namePanel.SetHp(-1);
        Assert.Equal(-0.3f, hp.transform.localPosition.x, 5);
        Assert.Equal(0, hp.transform.localScale.x, 5);
        // One Update gives the panel a 30-degree pitch about x.
        panel.SendMessage("Update");
        Assert.Equal(Quaternion.Euler(30, 0, 0), panel.transform.rotation);

        // Because Awake runs inside AddComponent, a panel without the hp child logs its error
        // while it is being added.
        Assert.Contains("[Error] NamePanel can not find 'hp'", Output(() => new GameObject("Bare panel").AddComponent<NamePanelComponent>()));
        Object.Destroy(camera);
    }

    [Fact]
    public void SpacesBecomeNonBreakingWhenTheTextChanges()
    {
        GameObject go = new GameObject("Label");
        // Text comes first, so it already exists when the second component's Awake runs; the
        // changed text then raises the dirty-vertices callback.
        Text text = go.AddComponent<Text>();
        go.AddComponent<NonBreakingSpaceTextComponent>();
        text.text = "a b c";
        Assert.Equal("a\u00A0b\u00A0c", text.text);
    }

    [Fact]
    public void EffectIsDestroyedOnceAllParticleSystemsStop()
    {
        GameObject effect = new GameObject("Effect");
        List<ParticleSystem> systems = new List<ParticleSystem>();
        foreach (string name in new[] { "Sparks", "Smoke" })
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(effect.transform);
            systems.Add(child.AddComponent<ParticleSystem>());
        }
        effect.AddComponent<ParticleSystemAutoDestroy>();
        effect.SendMessage("Start");
        // With one system still playing, the effect survives the Update; once both stop, it is
        // gone from the list GameObject.Find searches.
        systems[0].Stop();
        effect.SendMessage("Update");
        Assert.NotNull(GameObject.Find("Effect"));
        systems[1].Stop();
        effect.SendMessage("Update");
        Assert.Null(GameObject.Find("Effect"));

        // With no particle systems at all, the first Update already destroys the object.
        GameObject empty = new GameObject("Empty effect");
        empty.AddComponent<ParticleSystemAutoDestroy>();
        empty.SendMessage("Start");
        empty.SendMessage("Update");
        Assert.Null(GameObject.Find("Empty effect"));
    }
}
