global using System.ComponentModel;
global using System.ComponentModel.DataAnnotations;

global using DotNetCore.CAP;

global using Furion.DependencyInjection;

global using NetTopologySuite.Geometries;

global using RenneVik;
global using RenneVik.Attributes;
global using RenneVik.Core;
global using RenneVik.Request;
global using RenneVik.Response;
global using RenneVik.Service;
