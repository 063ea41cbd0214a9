/*
 * Picks an item at random, weighted: the indexer sets or replaces an item's weight, and
 * GetRandomItem returns each item with chance weight divided by the total of all weights.
 */
using System.Collections.Generic;

namespace VelvaLin.GameFramework {
    public class ProbabilisticList<T> {

        private Dictionary<T, double> weights = new Dictionary<T, double>();

        public double this[T item] {
            set {
                this.weights[item] = value;
            }
        }

        public T GetRandomItem() {
            double total = 0;
            foreach (var weight in this.weights.Values) {
                total += weight;
            }
            // Example: weights A=1 and B=3 give a total of 4, and a roll of 0.5 gives point 2;
            // 2-1=1, then 1-3=-2<0, so B is picked. With no items, default(T) is returned.
            double point = Random.GetDouble() * total;
            T item = default(T);
            foreach (var pair in this.weights) {
                item = pair.Key;
                point -= pair.Value;
                if (point < 0) break;
            }
            return item;
        }

    }

}
