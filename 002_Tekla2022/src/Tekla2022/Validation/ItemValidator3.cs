internal sealed class ItemValidator3 : ValidatorBase2<SheetFileModel>
{
}
