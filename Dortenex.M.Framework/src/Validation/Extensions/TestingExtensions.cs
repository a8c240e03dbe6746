using Dortenex.M.Framework.Utilities;
using Dortenex.M.Framework.Validation.Exceptions;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace Dortenex.M.Framework.Validation.Extensions
{
    /// <summary>
    /// The static class providing various testing extension methods.
    /// </summary>
    public static class TestingExtensions
    {
        /// <summary>
        /// Validates whether the given instance has a validation error defined for the given expression.
        /// </summary>
        /// <typeparam name="TClass">The type of the instance.</typeparam>
        /// <typeparam name="TProp">The type of the property.</typeparam>
        /// <param name="instance">The instance that should contain the validation error.</param>
        /// <param name="property">The expression indicating the property that should contain the validation error.</param>
        /// <exception cref="ValidationTestException">Thrown when the given instance does not contain a validation error defined for the given property.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="property"/> and/or <paramref name="instance"/> is <see langword="null"/>.</exception>
        /// <example>
        /// <code lang="C#">
        /// [TestMethod]
        /// public void Test()
        /// {
        ///     // arrange
        ///     var instance = GetClass(15, null);
        ///
        ///     // act, assert
        ///     instance.ShouldHaveValidationErrorFor(cr => cr.Number);
        /// }
        /// </code>
        /// </example>
        public static void ShouldHaveValidationErrorFor<TClass, TProp>(this TClass instance, Expression<Func<TClass, TProp>> property)
        {
            // Both arguments are checked before the expression is inspected, so a null expression
            // fails with the argument exception rather than inside GetPropertyInfo.
            Guard.NotNull(nameof(property), property);
            Guard.NotNull(nameof(instance), instance);

            // Only the member name is kept, so a nested expression matches reports by its last
            // property name alone.
            instance.ShouldHaveValidationErrorFor(property.GetPropertyInfo().Name);
        }

        /// <summary>
        /// Validates whether the given instance has a validation error defined for the given property name.
        /// </summary>
        /// <typeparam name="TClass">The type of the instance.</typeparam>
        /// <param name="instance">The instance that should contain the validation error.</param>
        /// <param name="targetName">The target name (property) that should contain the validation error.</param>
        /// <exception cref="ValidationTestException">Thrown when the given instance does not contain a validation error defined for the given property.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="targetName"/> and/or <paramref name="instance"/> is <see langword="null"/>.</exception>
        /// <example>
        /// <code lang="C#">
        /// [TestMethod]
        /// public void Test()
        /// {
        ///     // arrange
        ///     var instance = GetClass(15, null);
        ///
        ///     // act, assert
        ///     instance.ShouldHaveValidationErrorFor(nameof(IHaveValidation1.Number));
        /// }
        /// </code>
        /// </example>
        public static void ShouldHaveValidationErrorFor<TClass>(this TClass instance, string targetName)
        {
            Guard.NotNull(nameof(targetName), targetName);
            Guard.NotNull(nameof(instance), instance);

            // Validation always runs with the default where value, so attributes disabled for
            // Current are never exercised by these helpers.
            var validationFailureReports = ObjectValidator.Validate(instance);
            // Matching is by exact, case-sensitive TargetName; reports added by IValidatable
            // implementations count only if they set the same name.
            if (validationFailureReports.All(p => p.TargetName != targetName))
            {
                // No message is given, so a failing test shows only the exception type.
                throw new ValidationTestException();
            }
        }

        /// <summary>
        /// Validates whether the given instance has no validation error defined for the given expression.
        /// </summary>
        /// <typeparam name="TClass">The type of the instance.</typeparam>
        /// <typeparam name="TProp">The type of the property.</typeparam>
        /// <param name="instance">The instance that should not contain the validation error.</param>
        /// <param name="property">The expression indicating the property that should not contain the validation error.</param>
        /// <exception cref="ValidationTestException">Thrown when the given instance does not contain a validation error defined for the given property.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="property"/> and/or <paramref name="instance"/> is <see langword="null"/>.</exception>
        /// <example>
        /// <code lang="C#">
        /// [TestMethod]
        /// public void Test()
        /// {
        ///     // arrange
        ///     var instance = GetClass(13, null);
        ///
        ///     // act, assert
        ///     instance.ShouldNotHaveValidationErrorFor(cr => cr.Number);
        /// }
        /// </code>
        /// </example>
        public static void ShouldNotHaveValidationErrorFor<TClass, TProp>(this TClass instance, Expression<Func<TClass, TProp>> property)
        {
            Guard.NotNull(nameof(property), property);
            Guard.NotNull(nameof(instance), instance);

            // Delegates to the name-based overload, so both overloads behave the same for a given
            // property name.
            instance.ShouldNotHaveValidationErrorFor(property.GetPropertyInfo().Name);
        }

        /// <summary>
        /// Validates whether the given instance has no validation error defined for the given property name.
        /// </summary>
        /// <typeparam name="TClass">The type of the instance.</typeparam>
        /// <param name="instance">The instance that should not contain the validation error.</param>
        /// <param name="targetName">The target name (property) that should not contain the validation error.</param>
        /// <exception cref="ValidationTestException">Thrown when the given instance does not contain a validation error defined for the given property.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="targetName"/> and/or <paramref name="instance"/> is <see langword="null"/>.</exception>
        /// <example>
        /// <code lang="C#">
        /// [TestMethod]
        /// public void Test()
        /// {
        ///     // arrange
        ///     var instance = GetClass(13, null);
        ///
        ///     // act, assert
        ///     instance.ShouldNotHaveValidationErrorFor(nameof(IHaveValidation1.Number));
        /// }
        /// </code>
        /// </example>
        public static void ShouldNotHaveValidationErrorFor<TClass>(this TClass instance, string targetName)
        {
            Guard.NotNull(nameof(targetName), targetName);
            Guard.NotNull(nameof(instance), instance);

            // A null-valued guarded property produces a report, so this throws when NotNull-style
            // guards fail on that property.
            var validationFailureReports = ObjectValidator.Validate(instance);
            // Any single report with the name fails the check, even if other guards on the
            // property pass.
            if (validationFailureReports.Any(p => p.TargetName == targetName))
            {
                throw new ValidationTestException();
            }
        }
    }
}
