/// <summary>
/// Deferred button click.
/// </summary>
public delegate void onClickDelegate();
