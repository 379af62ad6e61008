/*
 * Wires the module's services into the host. AddServices registers implementations by their marker
 * interfaces, and Configure sets the JSON options shared by HTTP and the client proxy. The feature
 * provider and route convention make each IService class a controller whose methods answer POST
 * routes that mirror HttpClientProxy's. The filter turns checked bad input into a 400.
 */
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ActionConstraints;
using Microsoft.AspNetCore.Mvc.ApplicationModels;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Mvc.ModelBinding;

using NetTopologySuite.IO.Converters;

namespace RenneVik.Earthwork;

/// <summary>
/// Serves the module's services (IService) as HTTP API and registers its parts.
/// </summary>
public static class ServiceHosting
{
    /// <summary>
    /// Markers only decide lifetime and serving, so they are never registered as contracts
    /// themselves.
    /// </summary>
    private static readonly Type[] Markers = [typeof(ISingleton), typeof(ITransient), typeof(IService), typeof(ICapSubscribe)];

    /// <summary>
    /// Registers every ISingleton, ITransient and IService implementation of the assembly under its
    /// own interfaces.
    /// </summary>
    public static IServiceCollection AddServices(this IServiceCollection services, Assembly assembly)
    {
        foreach (var type in assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition))
        {
            var lifetime = typeof(ISingleton).IsAssignableFrom(type) ? ServiceLifetime.Singleton : ServiceLifetime.Transient;
            // A class that is neither ISingleton, ITransient nor IService is skipped, even if it
            // implements ICapSubscribe.
            if (lifetime == ServiceLifetime.Transient && !typeof(ITransient).IsAssignableFrom(type) && !typeof(IService).IsAssignableFrom(type))
            {
                continue;
            }
            // Only interfaces declared in the same assembly count, e.g. a singleton implementing
            // IFoo and IDisposable is registered as IFoo alone, and a class with none registers
            // nothing.
            foreach (var contract in type.GetInterfaces().Where(i => i.Assembly == assembly && !Markers.Contains(i)))
            {
                services.Add(new ServiceDescriptor(contract, type, lifetime));
            }
        }
        return services;
    }

    /// <summary>
    /// JSON for HTTP and messages: GeoJSON geometries, and [ImageAbsoluteUrl] paths written with the
    /// image base URL in front when they are relative.
    /// </summary>
    public static void Configure(JsonSerializerOptions options, string imageBaseUrl)
    {
        options.Converters.Add(new GeoJsonConverterFactory());
        // Without an image base URL only the GeoJSON converter is added, and image paths are
        // written as stored.
        if (string.IsNullOrEmpty(imageBaseUrl))
        {
            return;
        }
        options.TypeInfoResolver = (options.TypeInfoResolver ?? new DefaultJsonTypeInfoResolver()).WithAddedModifier(info =>
        {
            foreach (var property in info.Properties.Where(p => p.Get != null && p.AttributeProvider?.IsDefined(typeof(ImageAbsoluteUrlAttribute), true) == true))
            {
                var get = property.Get;
                // A relative path gets exactly one slash between base and path, e.g. a base ending
                // in / and the path /a.png give base/a.png; absolute URLs, empty strings and null
                // pass through unchanged.
                property.Get = o => get(o) is string path && path.Length > 0 && !Uri.IsWellFormedUriString(path, UriKind.Absolute)
                    ? $"{imageBaseUrl.TrimEnd('/')}/{path.TrimStart('/')}"
                    : get(o);
            }
        });
    }
}

/// <summary>
/// Takes every public IService implementation as a controller.
/// </summary>
public class ServiceControllerFeatureProvider : ControllerFeatureProvider
{
    protected override bool IsController(TypeInfo typeInfo)
        => base.IsController(typeInfo) || typeInfo.IsClass && typeInfo.IsPublic && !typeInfo.IsAbstract
            && !typeInfo.ContainsGenericParameters && typeof(IService).IsAssignableFrom(typeInfo);
}

/// <summary>
/// POST /api/earthwork/{service name without Service}/{method name without Async}; complex
/// arguments from the body, simple ones from the query.
/// </summary>
public class ServiceRouteConvention : IApplicationModelConvention
{
    public void Apply(ApplicationModel application)
    {
        foreach (var controller in application.Controllers.Where(c => typeof(IService).IsAssignableFrom(c.ControllerType)))
        {
            // Cuts the last seven characters, e.g. DumpTruckService becomes DumpTruck, the same
            // segment HttpClientProxy takes from IDumpTruckClient.
            controller.ControllerName = controller.ControllerType.Name[..^"Service".Length];
            foreach (var action in controller.Actions)
            {
                foreach (var selector in action.Selectors)
                {
                    // MVC gives ActionName without the Async suffix by default, just as the proxy
                    // strips it.
                    selector.AttributeRouteModel = new AttributeRouteModel(new RouteAttribute($"api/{Constant.Module}/{controller.ControllerName}/{action.ActionName}"));
                    selector.ActionConstraints.Add(new HttpMethodActionConstraint(["POST"]));
                }
                foreach (var parameter in action.Parameters.Where(p => p.ParameterType != typeof(CancellationToken)))
                {
                    // Uses the same string-converter test as HttpClientProxy, so both sides agree:
                    // a long id goes in the query, a request class in the body.
                    var simple = TypeDescriptor.GetConverter(parameter.ParameterType).CanConvertFrom(typeof(string));
                    parameter.BindingInfo = BindingInfo.GetBindingInfo([simple ? new FromQueryAttribute() : new FromBodyAttribute()]);
                }
            }
        }
    }
}

/// <summary>
/// Bad input that the code checks answers 400 with its message.
/// </summary>
public class BadInputFilter : IActionFilter, IExceptionFilter
{
    public void OnActionExecuting(ActionExecutingContext context)
    {
        if (!context.ModelState.IsValid)
        {
            // Joins all model-state errors with spaces into one message.
            context.Result = new BadRequestObjectResult(string.Join(" ", context.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)));
        }
    }

    public void OnActionExecuted(ActionExecutedContext context)
    {
    }

    public void OnException(ExceptionContext context)
    {
        // Other exceptions get no result here and are left unhandled by this filter.
        if (context.Exception is ArgumentException or ValidationException)
        {
            context.Result = new BadRequestObjectResult(context.Exception.Message);
        }
    }
}
