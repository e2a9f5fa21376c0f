using System;

/// <summary>
/// A step of the upload in which the user picks one item (e.g. the building) on a web page (BuildPageDefinition) whose commands
/// call SetBuilding / ValidateAndSetBuilding. The choice is kept and written into the upload's context (Apply).
/// </summary>
internal abstract class SelectorStepBase<T> where T : class
{
    private readonly IUploadController controller;
    private readonly ComponentContext context;
    private T selected;

    protected SelectorStepBase(IUploadController controller, ComponentContext context)
    {
        this.controller = controller ?? throw new ArgumentNullException(nameof(controller));
        this.context = context ?? throw new ArgumentNullException(nameof(context));
    }

    protected IUploadController GetController() => controller;

    protected ComponentContext GetContext() => context;

    public T GetSelected() => selected;

    /// <summary>The page on which the user makes the choice.</summary>
    public abstract ImportOptions BuildPageDefinition();

    /// <summary>True when the upload already has a choice, so the page need not be shown again.</summary>
    public bool CanSkip() => selected != null || context.Query != null;

    public void SetBuilding(T item)
    {
        selected = item;
        if (item != null)
        {
            Apply(item, context);
        }
    }

    /// <summary>Takes the item when it is acceptable; false (and no change) otherwise.</summary>
    public bool ValidateAndSetBuilding(T item)
    {
        if (item == null || !IsAcceptable(item))
        {
            return false;
        }
        SetBuilding(item);
        return true;
    }

    protected virtual bool IsAcceptable(T item) => true;

    /// <summary>Writes the choice into the upload's context.</summary>
    protected abstract void Apply(T item, ComponentContext target);
}
