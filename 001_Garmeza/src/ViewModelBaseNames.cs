// The names under which the older windows and wizard pages derive their view models from the program's ViewModelBase
// (007_Shared/src/Shared/Mvvm/ViewModelBase.cs: PropertyChanged under OnPropertyChanged/RaisePropertyChanged/
// NotifyPropertyChanged, a virtual Name): the same base class under the names that each copy gives it.
global using NamedEntry = ViewModelBase;
global using SelectionModelBase = ViewModelBase;
global using TreeItemBase = ViewModelBase;
global using NotifyChanged = ViewModelBase;
