// Stand-in for Google Maps' walking directions (DirectionsService.route with travelMode WALKING), which can't be had
// here: a leg's distance is the great-circle distance between the two points (metres) and its duration that distance
// at a walking pace of 5 km/h (seconds).
var google = { maps: {
    TravelMode: { WALKING: 'WALKING' },
    DirectionsStatus: { OK: 'OK' },
    LatLng: function (lat, lng) { this.lat = function () { return lat; }; this.lng = function () { return lng; }; },
    DirectionsService: function () {
        this.route = function (request, callback) {
            var rad = Math.PI / 180, a = request.origin, b = request.destination;
            var h = Math.pow(Math.sin((b.lat() - a.lat()) * rad / 2), 2) +
                Math.cos(a.lat() * rad) * Math.cos(b.lat() * rad) * Math.pow(Math.sin((b.lng() - a.lng()) * rad / 2), 2);
            var metres = Math.round(2 * 6371000 * Math.asin(Math.sqrt(h)));
            var seconds = Math.round(metres / (5000 / 3600));
            callback({ routes: [{ legs: [{ distance: { value: metres }, duration: { value: seconds } }] }] }, 'OK');
        };
    }
} };
