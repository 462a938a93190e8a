using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Confirmation window: a text with Yes and No buttons. It is made on the first Show and reused.
/// </summary>
public class DialogWindowExpPoint : MonoBehaviour
{
    public static DialogWindowExpPoint Inst;

    private Text _text;
    private Action _onYes;
    private Action _onNo;

    public static void Show(string text, Action onYes, Action onNo)
    {
        if (!Inst) Inst = new GameObject("DialogWindow").AddComponent<DialogWindowExpPoint>();
        Inst._text.text = text;
        Inst._onYes = onYes;
        Inst._onNo = onNo;
        Inst.gameObject.SetActive(true);
    }

    private void Awake()
    {
        _text = AddChild<Text>("Text");
        AddChild<Button>("Yes").onClick.AddListener(() => Close(_onYes));
        AddChild<Button>("No").onClick.AddListener(() => Close(_onNo));
    }

    private T AddChild<T>(string childName) where T : Component, new()
    {
        GameObject child = new GameObject(childName);
        child.transform.SetParent(transform);
        return child.AddComponent<T>();
    }

    /// <summary>
    /// Closes first, so the action may show the window again.
    /// </summary>
    private void Close(Action action)
    {
        gameObject.SetActive(false);
        if (action != null) action();
    }
}
