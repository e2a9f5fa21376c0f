// NotifyPropertyChanged: the name under which the older wizard pages (010 ExportWizard.ExportPanel's base point rows,
// 009 DwgImportPage's view model) derive from the program's ViewModelBase (007_Shared/src/Shared/Mvvm/ViewModelBase.cs:
// the virtual Name and NotifyPropertyChanged(name) that they call). The other names of the same base stand in
// 001_Garmeza/src/ViewModelBaseNames.cs.
global using NotifyPropertyChanged = ViewModelBase;
