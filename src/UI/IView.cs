namespace UI {
    public interface IView { }

    /// <summary>
    /// What a caller hands to a view it shows.
    /// </summary>
    public interface IViewInfo { }

    public enum ViewLayers { Main, Modal, Prompt }

    public delegate void ViewEventHandler(IView view, IViewInfo viewInfo);
}
