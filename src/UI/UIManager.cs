/*
 * Every open view sits in one static list in show order, shared by the static calls and read by
 * the single UIManager component that Canvas adds when it builds the canvas. ShowView records each
 * instance with its layer, info and frame. CloseView removes the entry, destroys the view's object
 * and raises OnClosedView with the info given at show time. The bulk closers copy their matches
 * first, because CloseView changes the list while they loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UI {
    /// <summary>
    /// Shows views from their prefabs UI/&lt;ViewType&gt; under one canvas kept across scenes. The
    /// Main layer holds one view, so showing one closes the last; Modal and Prompt views stack.
    /// </summary>
    public class UIManager : MonoBehaviour {
        private class Entry {
            public View view;
            public ViewLayers layer;
            public IViewInfo info;
            public int shownFrame;
            public bool announced;
        }

        private static readonly List<Entry> views = new List<Entry>();
        private static Canvas canvas;

        public static event ViewEventHandler OnShowedView;
        public static event ViewEventHandler OnClosedView;

        public static Canvas Canvas {
            get {
                if (canvas == null) {
                    // Runs when no canvas exists yet or the last one was destroyed; entries left
                    // from it are dropped so none points at views under a gone canvas.
                    views.Clear();
                    GameObject root = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas), typeof(UIManager));
                    ((RectTransform)root.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
                    DontDestroyOnLoad(root);
                    canvas = root.GetComponent<Canvas>();
                }
                return canvas;
            }
        }

        public static void ShowView<T>(ViewLayers layer = ViewLayers.Main, IViewInfo info = null) where T : View {
            ShowView(typeof(T), layer, info);
        }

        public static void ShowView(Type type, ViewLayers layer = ViewLayers.Main, IViewInfo info = null) {
            Transform parent = Canvas.transform;
            if (layer == ViewLayers.Main) {
                // Main views are closed before the new one is made, so the new view is never among
                // those closed.
                CloseAllViewOfLayer(ViewLayers.Main);
            }
            // A missing prefab makes Resources.Load return null and Instantiate throw, before any
            // entry is added.
            GameObject view = Instantiate(Resources.Load<GameObject>("UI/" + type.Name), parent);
            views.Add(new Entry { view = (View)view.GetComponent(type), layer = layer, info = info, shownFrame = Time.frameCount });
        }

        public static void CloseView(IView view) {
            // Matched by reference; a view not in the list, or already closed, is ignored.
            Entry entry = views.FirstOrDefault(e => (IView)e.view == view);
            if (entry == null) {
                return;
            }
            views.Remove(entry);
            Destroy(entry.view.gameObject);
            if (OnClosedView != null) {
                OnClosedView(entry.view, entry.info);
            }
        }

        public static void CloseAllViewOfType<T>() where T : View {
            foreach (IView view in GetInstances(typeof(T))) {
                CloseView(view);
            }
        }

        public static void ForceCloseAllViewOfType<T>() where T : View {
            CloseAllViewOfType<T>();
        }

        public static void CloseAllViewOfLayer(ViewLayers layer) {
            foreach (Entry entry in views.Where(e => e.layer == layer).ToArray()) {
                CloseView(entry.view);
            }
        }

        public static T GetInstance<T>() where T : View {
            return (T)GetInstance(typeof(T));
        }

        public static IView GetInstance(Type type) {
            return GetInstances(type).FirstOrDefault();
        }

        public static IView[] GetInstances(Type type) {
            // IsInstanceOfType lets a base type match its subclasses. Results keep show order, so
            // GetInstance returns the earliest shown match, or null when none is open.
            return views.Where(e => e.view != null && type.IsInstanceOfType(e.view)).Select(e => (IView)e.view).ToArray();
        }

        /// <summary>
        /// Views are announced on the frame after they were shown, once their Start has run; the
        /// back key goes to the top view that catches it, prompts over modals over the main view.
        /// </summary>
        private void Update() {
            // The snapshot lets OnShowedView handlers show or close views without breaking this
            // loop.
            foreach (Entry entry in views.Where(e => !e.announced && e.shownFrame < Time.frameCount).ToArray()) {
                entry.announced = true;
                if (OnShowedView != null && entry.view != null) {
                    OnShowedView(entry.view, entry.info);
                }
            }

            if (Input.GetKeyDown(KeyCode.Escape)) {
                // Views with CatchAndroidBackButton false are skipped, so the key falls to the one
                // below; within a layer the latest shown, at the highest list index, wins.
                Entry top = views.Where(e => e.view != null && e.view.CatchAndroidBackButton)
                                 .OrderByDescending(e => e.layer).ThenByDescending(e => views.IndexOf(e)).FirstOrDefault();
                if (top != null) {
                    top.view.Back();
                }
            }
        }
    }
}
