// CommandBase: the name that the older copies of the web page's command classes and of the web-page windows (008, 002,
// 010) give to the base of a command class. The build holds it as ServiceCommands (001_Garmeza/src/Core/Web/ServiceCommands.cs):
// the same abstract class with the one member CommandsNamespace that the page's script calls the commands under.
global using CommandBase = ServiceCommands;
