/*
 * Checks that validating a solution whose only platform has AVDD set to 5 gives an invalid result
 * with exactly one PropertyValueError, and that it names AVDD.
 */
using Brimeria.Contracts;
using Xunit;

namespace BrimeRia.Tests
{
    public class ContractsTests
    {
        [Fact]
        public void SolutionValidationReportsAPlatformOutOfRange()
        {
            var solution = new BrimeriaSolution();
            solution.Platforms.Add(new BrimeriaPlatform { AVDD = 5 });

            var result = solution.Validate();

            Assert.False(result.IsValid);
            var element = Assert.Single(result.Elements);
            Assert.Equal(BrimeriaValidationCodes.PropertyValueError, element.Code);
            Assert.Equal(nameof(BrimeriaPlatform.AVDD), element.PropertyName);
        }
    }
}
