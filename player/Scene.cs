/*
 * Builds the whole scene in code in one pass. It creates each scene script on an object of its
 * own, fills their number tables with formulas, builds two prefabs kept out of the scene, and then
 * fills the remaining public fields by reflection. Last, it regroups objects, hides some and hooks
 * up buttons. Order matters here: plain values are set before Wire because Wire fills only null
 * fields, but Wire turns every Color field gray, so a Color that must differ is set after it. Add
 * fills the shared scripts list, Wire reads it, and Build clears it first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The game's scene, built in code as the editor's inspector would wire it. Each script gets an
/// object of its own name; each Text, Image, Button, Slider, AudioSource, Animator or GameObject field
/// gets a child object named after the field; a script field gets the scene's script of that type,
/// and an array of scripts all of them. Values are plain formulas; sprites and sounds are blank.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Every scene script in Add order: a script field takes the first match from here, and a
    /// script array takes all matches in this order.
    /// </summary>
    static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
    static readonly Color gray = new Color(0.5f, 0.5f, 0.5f, 1f);

    public static void Build()
    {
        scripts.Clear();
        var touchGold = Add<TouchGold>();
        var level = Add<Level>();
        Add<Number>();
        var nih = Add<NewIconHandle>();
        var option = Add<Option>();
        var ads = Add<UnityAdsHelper>();
        var charHandle = Add<CharHandle>();
        var vwh = Add<VoteWindowHandle>();
        var mgh = Add<MiniGameHandle>();
        Add<NasServerHandler>();
        var diaItem = Add<DiaItem>();
        var diaItem2 = Add<DiaItem2>(3);
        var diaItem3 = Add<DiaItem3>();
        var touchItems = Add<TouchGoldItem>(10);
        // Numbered copies are named AutoGoldItem_0 to AutoGoldItem_9, so their field children get
        // paths such as AutoGoldItem_1/myButton.
        var autoItems = Add<AutoGoldItem>(10);
        var expItems = Add<ExpItem>(20);
        var voteItems = Add<VoteItem>(10);
        var voteMenus = Add<VoteMenu>(11);

        touchGold.goldPerSec = 2;
        touchGold._handlerName = "NasServerHandler";
        level.gainExp = 1;
        // Level n needs 5 × (n + 1) experience, from 5 at index 0 to 525 at index 104, so the
        // Level's own array must hold at least 105 entries.
        for (int n = 0; n < 105; n++) level.needExp[n] = 5 * (n + 1);
        // Wire makes children only for fields, so this one is made by hand.
        Child(level, "expSlider", typeof(Slider));
        option.volume = 1;
        // 3 is the value CharHandle reads as no party.
        charHandle.b = 3;
        // Ten images, one for each VoteItem, set before Wire, which leaves fields that are already
        // set alone.
        charHandle.items = Enumerable.Range(0, 10).Select(k => (Image)Child(charHandle, "item_" + k, typeof(Image))).ToArray();
        mgh.gameObject.AddComponent<AudioSource>();
        // Indices 0 to 9 name lose0 to lose9 and 10 to 19 name win0 to win9, so k = 13 gives win3.
        mgh.winOrLose = Enumerable.Range(0, 20).Select(k => Asset<Sprite>((k < 10 ? "lose" : "win") + k % 10)).ToArray();
        mgh.ribbon = new[] { Asset<Sprite>("ribbon_lose"), Asset<Sprite>("ribbon_win") };

        vwh.voteWindows = new VoteWindowHandle.VoteWindows[11];
        vwh.rivalName = new string[11];
        // Eleven elections, a = 0 to 10, where cost = 100·(a+1)² runs from 100 to 12,100; the
        // handle's standardExp, sumVoter, rivalSumExp, rivalLevel and rivalItemEffect arrays must
        // already hold 11 entries.
        for (int a = 0; a < 11; a++)
        {
            vwh.voteWindows[a] = new VoteWindowHandle.VoteWindows
            {
                voteName = (a + 1) + "번째 선거",
                character = Asset<Sprite>("look" + a),
                charAni = Asset<RuntimeAnimatorController>("lookAni" + a),
                rival = Asset<Sprite>("rival" + a),
                rivalAni = Asset<RuntimeAnimatorController>("rivalAni" + a),
                cost = 100 * (a + 1) * (a + 1),
                costPerTouch = a + 1,
                rewardExp = 50 * (a + 1),
            };
            vwh.standardExp[a] = 100 * (a + 1);
            vwh.sumVoter[a] = 1000 * (a + 1);
            vwh.rivalSumExp[a] = 50 * (a + 1);
            vwh.rivalLevel[a] = 5 * (a + 1);
            vwh.rivalItemEffect[a] = 100 * a;
            vwh.rivalName[a] = "상대 후보 " + (a + 1);
            voteMenus[a].a = a;
            voteMenus[a].cost = vwh.voteWindows[a].cost;
        }

        diaItem.cost2 = Enumerable.Repeat(1, 20).ToArray();
        // One entry more than cost2, running from 1.00 to 1.20 in steps of 0.01.
        diaItem.effect2 = Enumerable.Range(0, 21).Select(n => 1 + 0.01 * n).ToArray();
        diaItem.cost3 = new[] { 1, 2, 3 };
        for (int b = 0; b < 3; b++)
        {
            diaItem2[b].minLevel = 2 + 2 * b;
            diaItem2[b].charHandle_b = b;
            diaItem2[b].cost = Enumerable.Range(1, 7).ToArray();
            // Gold grows with b while experience shrinks: at n = 7, b = 0 gives 1.7 gold and 3.1
            // experience, and b = 2 gives the reverse.
            diaItem2[b].premiumEffectGold = Enumerable.Range(0, 8).Select(n => 1 + 0.1 * n * (b + 1)).ToArray();
            diaItem2[b].premiumEffectExp = Enumerable.Range(0, 8).Select(n => 1 + 0.1 * n * (3 - b)).ToArray();
        }
        diaItem3.cost = Enumerable.Range(1, 5).ToArray();
        diaItem3.minChar = new[] { 1, 3, 5, 7, 9 };
        // Both fields point at one array, so a change made through either shows in the other.
        diaItem3.premiumEffectGold = diaItem3.premiumEffectExp = Enumerable.Range(0, 6).Select(n => 1 + 0.5 * n).ToArray();

        for (int k = 0; k < 10; k++)
        {
            touchItems[k].minLevel = autoItems[k].minLevel = voteItems[k].minLevel = k;
            touchItems[k].story2String = "유세 강화 " + (k + 1);
            autoItems[k].story2String = "후원 강화 " + (k + 1);
            voteItems[k].whatItem = k;
            // Eleven values for counts 0 to 10 and ten costs, as AutoGoldItem expects: for k = 2
            // the first auto buy costs 20·3·1 = 60 and raises goldPerSec by tickValue[1] −
            // tickValue[0] = 6.
            for (int n = 0; n <= 10; n++)
            {
                touchItems[k].clickValue[n] = n * (k + 1);
                autoItems[k].tickValue[n] = 2 * n * (k + 1);
                voteItems[k].effect[n] = 10 * n * (k + 1);
            }
            for (int n = 0; n < 10; n++)
            {
                touchItems[k].cost[n] = 10 * (k + 1) * (n + 1);
                autoItems[k].cost[n] = 20 * (k + 1) * (n + 1);
                voteItems[k].cost[n] = 30 * (k + 1) * (n + 1);
            }
        }
        for (int k = 0; k < 20; k++)
        {
            expItems[k].minLevel = k;
            for (int n = 0; n <= 5; n++) expItems[k].gainExp[n] = n * (k + 1);
            for (int n = 0; n < 5; n++) expItems[k].cost[n] = 10 * (k + 1) * (n + 1);
        }

        var voteWindow = Prefab<VoteWindow>();
        // These listeners target the prefab's script, and Instantiate rebinds each of them to the
        // copy's script.
        Click(voteWindow.okButton, voteWindow.OkButton);
        Click(voteWindow, "CloseButton", voteWindow.CloseButton);
        vwh.image = voteWindow.gameObject;

        var miniGame = Prefab<MiniGame>();
        miniGame.story2String = Enumerable.Range(1, 11).Select(a => a + "번째 선거 유세").ToArray();
        Under(miniGame, "story2", "story2Text");
        // Moved under result, so hiding result hides them too and paths such as result/firstWin
        // resolve below.
        foreach (var part in new[] { "resultRibbon", "resultChar", "reward", "cost", "resultText", "supporter", "firstWin", "ending", "review" })
            Under(miniGame, "result", part);
        Click(miniGame.result, "CloseButton", miniGame.CloseButton);
        Click(miniGame.review.transform, miniGame.Review);
        // Children hidden on their own stay hidden when result is shown later, since each keeps
        // its own active flag.
        Hide(miniGame, "result", "result/firstWin", "result/ending", "result/review", "vote_1", "vote_2", "story2", "costGold", "touchCount", "countDown");
        mgh.image_2 = miniGame.gameObject;

        foreach (var script in scripts) Wire(script);
        // Set after Wire, because Wire overwrites every Color field with gray.
        mgh.standard = new Color(1f, 1f, 1f, 1f);

        Under(touchGold, "touchGoldText", "touchGold");
        Under(touchGold, "story2", "story2Text");
        // The button ends up at TouchGold/quit/QuitGame; because quit is hidden next,
        // GameObject.Find, and so the player's press, can't reach it until quit is shown.
        Click(touchGold.quit, "QuitGame", touchGold.QuitGame);
        Hide(touchGold, "touchGoldText", "story2", "quit");
        Hide(nih, "story1");
        Hide(ads, "getdia", "internetPopUp");
        Click(ads.getDiaButton, ads.ShowRewardedAd);
        Click(option.sound, option.SoundOnOff);
        Click(option.facebookButton.transform, option.FaceBookLink);
        Click(option, "Community", option.Community);
        Click(option, "Review", option.Review);
        Click(diaItem.premiumButton1, diaItem.PremiumItem1);
        Click(diaItem.premiumButton1_2, diaItem.PremiumItem1_2);
        Click(diaItem.premiumButton1_3, diaItem.PremiumItem1_3);
        Click(diaItem.premiumButton2, diaItem.PremiumItem2);
        Click(diaItem.premiumButton3, diaItem.PremiumItem3);
        Click(diaItem, "Nextapps", diaItem.Nextapps);
        Click(diaItem3.myButton, diaItem3.PurchasedItem);
        foreach (var item in diaItem2) Click(item.myButton, item.PurchasedItem);
        foreach (var item in touchItems) Click(item.myButton, item.PurchasedItem);
        foreach (var item in autoItems) Click(item.myButton, item.PurchasedItem);
        foreach (var item in expItems) Click(item.myButton, item.PurchasedItem);
        foreach (var item in voteItems) Click(item.myButton, item.PurchasedItem);
        // Each menu runs StartVote and then DrawWindow, in the order the listeners are added.
        foreach (var menu in voteMenus) Click(menu.myButton, menu.StartVote, vwh.DrawWindow);
    }

    /// <summary>
    /// The object is named after the type unless a name is given, and it joins the scene roots
    /// through GameObject's constructor.
    /// </summary>
    static T Add<T>(string name = null) where T : MonoBehaviour
    {
        var script = new GameObject(name ?? typeof(T).Name).AddComponent<T>();
        scripts.Add(script);
        return script;
    }

    static T[] Add<T>(int count) where T : MonoBehaviour =>
        Enumerable.Range(0, count).Select(k => Add<T>(typeof(T).Name + "_" + k)).ToArray();

    /// <summary>An object tree kept out of the scene, for Instantiate.</summary>
    static T Prefab<T>() where T : MonoBehaviour
    {
        // Taken out of the roots, so Step, Find and FindObjectsOfType never see it; it is not in
        // scripts either, so no field gets wired to it.
        var go = new GameObject(typeof(T).Name);
        Host.roots.Remove(go);
        var script = go.AddComponent<T>();
        Wire(script);
        return script;
    }

    static void Wire(MonoBehaviour script)
    {
        // Only public fields are seen, and a string or a number array that is still null matches
        // no branch and stays null.
        foreach (var f in script.GetType().GetFields())
        {
            var type = f.FieldType;
            var element = type.GetElementType();
            // A script field gets the first match in Add order, such as the single
            // VoteWindowHandle for CharHandle.vwh; First throws when none exists.
            if (type == typeof(Color)) f.SetValue(script, gray);
            else if (f.GetValue(script) != null) continue;
            else if (typeof(MonoBehaviour).IsAssignableFrom(type)) f.SetValue(script, scripts.First(type.IsInstanceOfType));
            else if (element != null && typeof(MonoBehaviour).IsAssignableFrom(element))
            {
                // A typed array is needed because a MonoBehaviour[] can't be stored in, for
                // example, CharHandle's VoteItem[] field, which gets all ten VoteItems.
                var all = scripts.Where(element.IsInstanceOfType).ToArray();
                var array = Array.CreateInstance(element, all.Length);
                Array.Copy(all, array, all.Length);
                f.SetValue(script, array);
            }
            else if (type == typeof(GameObject)) f.SetValue(script, Child(script, f.Name, typeof(Image)).gameObject);
            else if (typeof(Component).IsAssignableFrom(type)) f.SetValue(script, Child(script, f.Name, type));
            else if (typeof(Object).IsAssignableFrom(type))
            {
                // Any other engine object, such as a Sprite, is a blank asset named after the
                // field and stays outside the tree.
                var asset = (Object)Activator.CreateInstance(type);
                asset.name = f.Name;
                f.SetValue(script, asset);
            }
        }
    }

    static T Asset<T>(string name) where T : Object, new() => new T { name = name };

    /// <summary>A child object with that component; an Image gets a blank sprite of its name.</summary>
    static Component Child(Component owner, string name, Type type)
    {
        var go = new GameObject(name);
        go.transform.SetParent(owner.transform);
        // A Button gets an Image first, which AutoGoldItem tints through GetComponent<Image>.
        if (type == typeof(Button)) go.AddComponent<Image>();
        var part = go.AddComponent(type);
        // This sprite name is what Show prints in brackets.
        if (part is Image image) image.sprite = Asset<Sprite>(name);
        return part;
    }

    static void Click(Component part, params UnityAction[] calls)
    {
        // Reuses the object's Button or adds one, but adds no Image, unlike Child.
        var button = part.GetComponent<Button>() ?? part.gameObject.AddComponent<Button>();
        foreach (var call in calls) button.onClick.AddListener(call);
    }

    static void Click(Component owner, string name, UnityAction call) => Click(Child(owner, name, typeof(Button)), call);

    /// <summary>
    /// Both names are looked up below the owner only, and a missing one throws.
    /// </summary>
    static void Under(Component owner, string parent, string child) =>
        owner.transform.Find(child).SetParent(owner.transform.Find(parent));

    static void Hide(Component owner, params string[] parts)
    {
        foreach (var part in parts) owner.transform.Find(part).gameObject.SetActive(false);
    }
}
